/*
 * Holds one lazily created registry of achievements, each pairing a condition on player money or
 * owned items with an event, and exposes static lookups that all reach it through Instance.
 * Creating the registry fills it with the default set. DoCheckedAchievements runs every
 * achievement whose condition holds and that has not yet occurred; running one whose condition
 * still holds marks it occurred, so later passes skip it. Saving and loading carry only each ID
 * and its occurred flag, so conditions and events always come from code.
 */
using System.Collections.Generic;

namespace Life
{
    public class AchievementWorkpieces
    {
        /// <summary>
        /// Created on the first read of Instance, which every static member uses, so the first such
        /// call builds and fills the registry. Each Achievement built then looks up the scene
        /// object GAv3 in its Action constructor, so that object must exist by then.
        /// </summary>
        private static AchievementWorkpieces m_instance = null;
        private List<Achievement> m_allAchievements = new List<Achievement>();

        private AchievementWorkpieces()
        {
            SetDefault();
        }

        public static AchievementWorkpieces Instance
        {
            get
            {
                if (AchievementWorkpieces.m_instance == null)
                {
                    AchievementWorkpieces.m_instance = new AchievementWorkpieces();
                }
                return AchievementWorkpieces.m_instance;
            }
        }

        #region Base methods

        public static bool CheckAchievementByID(string id)
        {
            Achievement act = Instance.m_allAchievements.Find(a => a.ID == id);
            // An unknown ID reports false rather than throwing.
            if (act == null)
                return false;

            return act.OnCheck();
        }

        public static void DoAchievementByID(string id)
        {
            Achievement act = Instance.m_allAchievements.Find(a => a.ID == id);

            if (act == null)
                return;

            act.OnDo();
        }

        public static void DoCheckedAchievements()
        {
            // GetCheckedAchievements returns a new list built before any OnDo runs, so one pass
            // runs exactly the achievements that were pending at its start.
            foreach (Achievement ach in GetCheckedAchievements())
            {
                ach.OnDo();
            }
        }

        #endregion Base methods

        #region public methods

        public static Achievement GetAchievementByID(string id)
        {
            return Instance.m_allAchievements.Find(a => a.ID == id);
        }

        public static List<Achievement> GetAllAchievements()
        {
            // Returns the registry's own list, not a copy, so adding or removing through it
            // bypasses the duplicate check in Add.
            return Instance.m_allAchievements;
        }

        public static List<Achievement> GetCheckedAchievements()
        {
            return Instance.m_allAchievements.FindAll(a => a.OnCheck() && !a.Occured);
        }

        public static List<Achievement> GetOccuredAchievements()
        {
            return Instance.m_allAchievements.FindAll(a => a.Occured == true);
        }

        /// <summary>
        /// добавить новый элемент в массив
        /// </summary>
        public void Add(Achievement e)
        {
            // A repeated ID keeps the achievement already registered and only logs a warning, so
            // calling InitDefaultAchievements again without SetDefault changes nothing.
            if (m_allAchievements.Find(a => a.ID == e.ID) != null)
            {
                UnityEngine.Debug.LogWarning("Already exist: " + e.ID);
                return;
            }
            m_allAchievements.Add(e);
        }

        public void SetDefault()
        {
            m_allAchievements.Clear();

            InitDefaultAchievements();
        }

        public static List<Achievement.SaveData> GetSaveData()
        {
            List<Achievement.SaveData> listResult = new List<Achievement.SaveData>();

            foreach (Achievement ach in Instance.m_allAchievements)
            {
                listResult.Add(ach.GetSaveData());
            }

            return listResult;
        }

        public void SetAchievements(List<Achievement.SaveData> val)
        {
            // Null or empty save data leaves every flag as it is; otherwise only achievements with
            // a matching saved ID change, saved IDs with no registered achievement are skipped,
            // and unsaved achievements keep their flag.
            if (val == null || val.Count == 0)
            {
                return;
            }
            foreach (Achievement ach in m_allAchievements)
            {
                Achievement.SaveData s = val.Find(q => ach.ID == q.ID);
                if (s != null)
                    ach.Occured = s.Occured;
            }
        }

        #endregion public methods

        #region init
        public void InitDefaultAchievements()
        {
            // Each condition is evaluated at check time against current state; Ach_test holds with
            // Money 5.01 but not with exactly 5.0, since the comparison is strict.
            Add(new Achievement("Ach_test", a => { return Player.Instance.State.Money > 5.0f; }, a => { EventWorkpieces.DoEventByID("Event_ach_test"); }));
            Add(new Achievement("Ach_first_picture", a => { return ItemWorkpieces.Have("Item_picture_finished_level1"); }, a => { EventWorkpieces.DoEventByID("Event_ach_first_picture"); }));
            Add(new Achievement("Ach_first_program", a => { return ItemWorkpieces.Have("Item_program_finished_level1"); }, a => { EventWorkpieces.DoEventByID("Event_ach_first_program"); }));
            Add(new Achievement("Ach_first_exhibition_prize", a => { return ItemWorkpieces.Have("Item_nogroup_picture_exhibition_prize"); }, a => { EventWorkpieces.DoEventByID("Event_ach_first_exhibition_prize"); }));
            Add(new Achievement("Ach_brush_easel", a => { return ItemWorkpieces.Have("Item_nogroup_brush") && ItemWorkpieces.Have("Item_nogroup_easel"); }, a => { EventWorkpieces.DoEventByID("Event_ach_brush_easel"); }));
            Add(new Achievement("Ach_begin_university", a => { return ItemWorkpieces.Have("Item_university_study"); }, a => { EventWorkpieces.DoEventByID("Event_ach_begin_university"); }));
            Add(new Achievement("Ach_university_degree", a => { return ItemWorkpieces.Have("Item_university_degree"); }, a => { EventWorkpieces.DoEventByID("Event_ach_university_degree"); }));
            Add(new Achievement("Ach_job_sport_level7", a => { return ItemWorkpieces.Have("Job_sport_level7"); }, a => { EventWorkpieces.DoEventByID("Event_Ach_job_sport_level7"); }));
            Add(new Achievement("Ach_job_programmer_level7", a => { return ItemWorkpieces.Have("Job_programmer_level7"); }, a => { EventWorkpieces.DoEventByID("Event_Ach_job_programmer_level7"); }));

        }
        #endregion init
    }
}
