/*
 * Holds every Item definition, owned or not, together with its owned Count, Day and Progress, all
 * kept in one list that is filled on the first read of Instance. The static helpers find items by
 * ID or by group and act through Item.Get and Item.Destroy. An ID that matches nothing is ignored.
 * GetSaveData and SetItems carry Count, Day and Progress out to a save and back in. Add looks up
 * the "GAv3" object for each item, so the first read of Instance needs that object to be findable.
 */
using System.Collections.Generic;

namespace Life
{
    /// <summary>
    /// Lazily created singleton holding every item, owned or not, keyed by unique ID; the static
    /// helpers all go through Instance and ignore an unknown ID.
    /// </summary>
    public class ItemWorkpieces
    {
        private static ItemWorkpieces m_instance = null;
        private List<Item> m_allItems = new List<Item>();

        private ItemWorkpieces()
        {
            SetDefault();
        }

        public static ItemWorkpieces Instance
        {
            get
            {
                if (ItemWorkpieces.m_instance == null)
                {
                    ItemWorkpieces.m_instance = new ItemWorkpieces();
                }
                return ItemWorkpieces.m_instance;
            }
        }

        #region Base methods

        public static bool Have(string id)
        {
            Item item = GetItemByID(id);
            // An unknown ID counts as not owned.
            return item != null && item.Count > 0;
        }

        public static void GiveItemByID(string id)
        {
            Item item = GetItemByID(id);
            if (item != null)
                item.Get();
        }

        public static void DestroyItemByID(string id)
        {
            Item item = GetItemByID(id);
            if (item != null)
                item.Destroy();
        }

        /// <summary>
        /// One "from" is destroyed and one "to" is got.
        /// </summary>
        public static void ReplaceItems(string from, string to)
        {
            // The old item is destroyed before the new one is given. For example,
            // Job_programmer_level2 is replaced by Job_programmer_level3.
            DestroyItemByID(from);
            GiveItemByID(to);
        }

        public static void DestroyAllItemsFromGroup(string group)
        {
            // FindAll builds a separate list first, so destroying items does not disturb the loop.
            // Destroy(item.Count) removes every owned unit of each one.
            foreach (Item item in Instance.m_allItems.FindAll(a => a.GroupID == group && a.Count > 0))
            {
                item.Destroy(item.Count);
            }
        }

        #endregion Base methods

        #region public methods

        public static Item GetItemByID(string id)
        {
            // Returns null for an ID that matches nothing.
            return Instance.m_allItems.Find(a => a.ID == id);
        }

        /// <summary>
        /// The owned item of the group, or null.
        /// </summary>
        public static Item GetItemFromGroup(string group)
        {
            // If several items of a group were owned, the first in list order would be returned.
            // For the jobs, that is the lowest level.
            return Instance.m_allItems.Find(a => a.GroupID == group && a.Count > 0);
        }

        public static List<Item> GetHaveItems()
        {
            return Instance.m_allItems.FindAll(a => a.Count > 0);
        }

        /// <summary>
        /// Owned items whose daily check passes; each call runs every check delegate.
        /// </summary>
        public static List<Item> GetCheckedItems()
        {
            // The Count test comes first, so the check delegates of items that are not owned never
            // run.
            return Instance.m_allItems.FindAll(a => a.Count > 0 && a.OnCheck());
        }

        public void Add(Item e)
        {
            if (m_allItems.Find(a => a.ID == e.ID) != null)
            {
                UnityEngine.Debug.LogWarning("Already exist: " + e.ID);
                return;
            }
            // The duplicate test runs before this lookup. If no object named "GAv3" is found,
            // GetComponent is called on null and Add throws.
            e.googleAnalytics = UnityEngine.GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
            m_allItems.Add(e);
        }

        public void SetDefault()
        {
            // Clearing first lets SetDefault rebuild the list without duplicate warnings.
            m_allItems.Clear();

            InitDefaultItems();
        }

        public static List<Item.SaveData> GetSaveData()
        {
            List<Item.SaveData> listResult = new List<Item.SaveData>();

            foreach (Item item in Instance.m_allItems)
            {
                // One entry is produced per item, owned or not, in list order.
                listResult.Add(item.GetSaveData());
            }

            return listResult;
        }

        /// <summary>
        /// A null or empty list leaves the items as they are; items missing from the save keep
        /// their present state. The get and left delegates do not run: their effects are in the
        /// saved player state.
        /// </summary>
        public void SetItems(List<Item.SaveData> val)
        {
            if (val == null || val.Count == 0)
            {
                return;
            }
            foreach (Item item in m_allItems)
            {
                Item i = item;
                // The first saved entry with this ID is used.
                Item.SaveData s = val.Find(q => i.ID == q.ID);
                if (s != null)
                {
                    // Count, Day and Progress are set directly, without going through Get or
                    // Destroy.
                    item.Count = s.Count;
                    item.Day = s.Day;
                    item.Progress = s.Progress;
                }
            }
        }

        #endregion public methods

        #region init
        public void InitDefaultItems()
        {
            Add(new Item("Item_nogroup_brush", string.Empty, Item.Type.item, null, i => { }));
            Add(new Item("Item_nogroup_easel", string.Empty, Item.Type.item, null, i => { }));
            Add(new Item("Item_picture_finished_level1", string.Empty, string.Empty, 0, 10, true, Item.Type.item, null, i => { }));
            Add(new Item("Item_program_finished_level1", string.Empty, string.Empty, 0, 10, true, Item.Type.item, null, i => { }));
            // The last two delegates raise max mood by 10 and take the same 10 back.
            Add(new Item("Item_nogroup_picture_exhibition_prize", string.Empty, string.Empty, 0, Item.Type.item, null, i => { }, i => { i.ChangeMaxMood(10); }, i => { i.ChangeMaxMood(-10); }));
            // The check requires at least 5 food, so the daily cost of 5 food never takes food
            // below zero. The dog also adds 5 mood.
            Add(new Item("Item_nogroup_dog", string.Empty, Item.Type.pet, i => { return Player.Food() >= 5; }, i => { i.ChangeFood(-5); i.ChangeMood(5); }));
            Add(new Item("Item_nogroup_bike", string.Empty, string.Empty, 0, Item.Type.transport, null, i => { }, i => { i.ChangeMaxEnergy(20); }, i => { i.ChangeMaxEnergy(-20); }));
            // The flat takes 10 from day income and raises max mood by 20 while it is held.
            Add(new Item("Item_nogroup_flat", string.Empty, string.Empty, 0, Item.Type.house, i => { return true; }, i => { i.ChangeDayIncome(-10); }, i => { i.ChangeMaxMood(20); }, i => { i.ChangeMaxMood(-20); }));
            // Each shop adds 40 to day income and costs 5 energy.
            Add(new Item("Item_nogroup_shop", string.Empty, string.Empty, 0, 3, true, Item.Type.business, i => { return true; }, i => { i.ChangeDayIncome(40); i.ChangeEnergy(-5); }));
            // Study needs at least 5 money, pays 5, and adds 0.25 to its own progress. Its last
            // delegate replaces it with the degree.
            Add(new Item("Item_university_study", string.Empty, string.Empty, 0, Item.Type.study, i => { return Player.Money() >= 5; }, i => { i.ChangeMoney(-5); i.ChangeProgress(i.ID, 0.25f); }, null, null, i => { i.ReplaceItems(i.ID, "Item_university_degree"); }));
            Add(new Item("Item_university_degree", string.Empty, string.Empty, 0, Item.Type.skill, null, i => { }, i => { i.ChangeMaxEnergy(10); }, i => { i.ChangeMaxEnergy(-10); }));

            // Seven levels of each job; each level improves to the next, the last to none.
            for (int level = 1; level <= 7; level++)
            {
                // A for loop shares one variable across all iterations, so each lambda needs this
                // per-iteration copy. Without it, every lambda would see 8 after the loop ends.
                int l = level;
                Item.OnImproveDelegate programmerImprove = null;
                Item.OnImproveDelegate sportImprove = null;
                // Level 7 keeps null improve delegates, so the top level does not replace itself.
                if (l < 7)
                {
                    programmerImprove = i => { i.ReplaceItems(i.ID, "Job_programmer_level" + (l + 1)); };
                    sportImprove = i => { i.ReplaceItems(i.ID, "Job_sport_level" + (l + 1)); };
                }
                // A programmer job at level l adds 15 times l to day income, so level 3 adds 45.
                // It needs at least 10 energy and spends 10.
                Add(new Item("Job_programmer_level" + l, string.Empty, "Job_programmer", l, Item.Type.job, i => { return Player.Energy() >= 10; }, i => { i.ChangeDayIncome(15 * l); i.ChangeEnergy(-10); i.ChangeProgress(i.ID, 0.25f); }, null, null, programmerImprove));
                // A sport job at level l adds 10 times l to day income and 5 mood. It needs at
                // least 15 energy, spends 15, and adds 0.2 progress.
                Add(new Item("Job_sport_level" + l, string.Empty, "Job_sport", l, Item.Type.job, i => { return Player.Energy() >= 15; }, i => { i.ChangeDayIncome(10 * l); i.ChangeEnergy(-15); i.ChangeMood(5); i.ChangeProgress(i.ID, 0.2f); }, null, null, sportImprove));
            }
        }
        #endregion init
    }
}
