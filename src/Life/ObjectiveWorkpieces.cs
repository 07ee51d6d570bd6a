/*
 * Keeps the game's objectives in one lazily created registry, which is filled with four defaults
 * when first touched. DoShowedObjectives passes each visible or already done objective to
 * Objective.OnDo. Outside a dry run, OnDo completes an objective only while it is not Done and its
 * check holds, so calling it every turn gives each reward once. GetSaveData and SetObjectives
 * carry the Done flags by ID through SaveLoad.
 */
using System.Collections.Generic;

namespace Life
{
    /// <summary>
    /// Lazily created singleton holding every objective, keyed by unique ID; the static helpers all
    /// go through Instance.
    /// </summary>
    public class ObjectiveWorkpieces
    {
        private static ObjectiveWorkpieces m_instance = null;
        private List<Objective> m_allObjectives = new List<Objective>();

        private ObjectiveWorkpieces()
        {
            // The first Instance access builds the default list, so callers never see an empty
            // registry.
            SetDefault();
        }

        public static ObjectiveWorkpieces Instance
        {
            get
            {
                if (ObjectiveWorkpieces.m_instance == null)
                {
                    ObjectiveWorkpieces.m_instance = new ObjectiveWorkpieces();
                }
                return ObjectiveWorkpieces.m_instance;
            }
        }

        #region Base methods

        public static void DoShowedObjectives()
        {
            // FindAll returns a new list, so OnDo can change the registry without disturbing this
            // loop.
            foreach (Objective obj in GetShowedObjectives())
            {
                obj.OnDo();
            }
        }

        #endregion Base methods

        #region public methods

        public static List<Objective> GetAllObjectives()
        {
            // Returns the live list rather than a copy, so changes made to it change the registry.
            return Instance.m_allObjectives;
        }

        /// <summary>
        /// Objectives shown now, and every done one.
        /// </summary>
        public static List<Objective> GetShowedObjectives()
        {
            // Done is tested first, so a finished objective stays listed even after its show check
            // turns false.
            return Instance.m_allObjectives.FindAll(a => a.Done || a.OnShow());
        }

        public void Add(Objective e)
        {
            // IDs must be unique: a second objective with a known ID is logged and dropped, and
            // the first one is kept.
            if (m_allObjectives.Find(a => a.ID == e.ID) != null)
            {
                UnityEngine.Debug.LogWarning("Already exist: " + e.ID);
                return;
            }
            m_allObjectives.Add(e);
        }

        public void SetDefault()
        {
            // Clearing and rebuilding resets every Done flag, since each new Objective starts not
            // done.
            m_allObjectives.Clear();

            InitDefaultObjectives();
        }

        public static List<Objective.SaveData> GetSaveData()
        {
            List<Objective.SaveData> listResult = new List<Objective.SaveData>();

            foreach (Objective obj in Instance.m_allObjectives)
            {
                listResult.Add(obj.GetSaveData());
            }

            return listResult;
        }

        /// <summary>
        /// A null or empty list leaves current flags untouched, and objectives missing from the
        /// save keep their present state.
        /// </summary>
        public void SetObjectives(List<Objective.SaveData> val)
        {
            if (val == null || val.Count == 0)
            {
                return;
            }
            foreach (Objective obj in m_allObjectives)
            {
                Objective o = obj;
                // Save entries whose IDs are no longer registered are ignored.
                Objective.SaveData s = val.Find(q => o.ID == q.ID);
                if (s != null)
                    obj.Done = s.Done;
            }
        }

        #endregion public methods

        #region init
        public void InitDefaultObjectives()
        {
            // For example, Objective_first_money completes once money reaches 50 (49.99 is not
            // enough) and raises mood by 10. Objective_degree shows once a study or degree item is
            // owned, completes with the degree, and adds 20 max energy and a bike.
            Add(new Objective("Objective_first_money", o => { return true; }, o => { return Player.Money() >= 50; }, o => { o.ChangeMood(10); }));
            Add(new Objective("Objective_get_job", o => { return true; }, o => { return ItemWorkpieces.GetItemFromGroup("Job_programmer") != null || ItemWorkpieces.GetItemFromGroup("Job_sport") != null; }, o => { o.ChangeMoney(50); }));
            Add(new Objective("Objective_brush_easel", o => { return ItemWorkpieces.Have("Item_nogroup_brush") || ItemWorkpieces.Have("Item_nogroup_easel"); }, o => { return ItemWorkpieces.Have("Item_nogroup_brush") && ItemWorkpieces.Have("Item_nogroup_easel"); }, o => { o.ChangeMaxMood(10); }));
            Add(new Objective("Objective_degree", o => { return ItemWorkpieces.Have("Item_university_study") || ItemWorkpieces.Have("Item_university_degree"); }, o => { return ItemWorkpieces.Have("Item_university_degree"); }, o => { o.ChangeMaxEnergy(20); o.GiveItemByID("Item_nogroup_bike"); }));
        }
        #endregion init
    }
}
