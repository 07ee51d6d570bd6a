/*
 * Models one game item, such as a job, pet or house, whose behaviour comes from delegates passed
 * to its constructor. The delegates act on the player by calling this class's Change*,
 * GiveItemByID and related helpers. Each helper either applies its change through Player and the
 * ItemWorkpieces and EventWorkpieces registries, or, while the check flag is set, only records
 * what the change would need. CheckDo, CheckGet and CheckLeft use that flag for a dry run of the
 * matching delegate and report whether the player can afford it. Count and Progress setters keep
 * their values in range, and a full Progress can fire the improve delegate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Life;

namespace Life {
    public class Item {

        #region SaveData
        /// <summary>
        /// Plain serializable snapshot of the per-instance state, which is the only state
        /// GetSaveData copies out.
        /// </summary>
        [Serializable]
        public class SaveData
        {
            public string ID;
            public int Count;
            public int Day;
            public float Progress;
        }

        /// <summary>
        /// Copies ID, Count, Day and Progress into a new SaveData, so later changes to this item do
        /// not alter a snapshot already taken.
        /// </summary>
        public SaveData GetSaveData()
        {
            SaveData data = new SaveData();

            data.ID = ID;
            data.Count = Count;
            data.Day = Day;
            data.Progress = Progress;

            return data;
        }
        #endregion

        #region type enum
        public enum Type {
            none,
            job,
            study,
            business,
            skill,
            pet,
            item,
            transport,
            house
        }
        #endregion

        #region delegate
        /// <summary>
        /// Every delegate receives the item itself, so its body can call the helper methods below
        /// and have them follow the item's current check flag.
        /// </summary>
        public delegate bool OnCheckDelegate(Item item);
        public delegate void OnDoDelegate(Item item);
        public delegate void OnGetDelegate(Item item);
        public delegate void OnLeftDelegate(Item item);
        public delegate void OnImproveDelegate(Item item);
        #endregion

        #region delegate Variables

        /// <summary>
        /// OnCheck returns false when this is null, so an item built without a check delegate can
        /// never be done outside a dry run.
        /// </summary>
        private OnCheckDelegate m_onCheckDelegate = null;
        private OnDoDelegate m_onDoDelegate = null;
        private OnGetDelegate m_onGetDelegate = null;
        private OnLeftDelegate m_onLeftDelegate = null;
        private OnImproveDelegate m_onImproveDelegate = null;
        #endregion

        #region analytics Variables
        public GoogleAnalyticsV3 googleAnalytics;

        #endregion

        #region public Variables
        /// <summary>
        /// While true, the helper methods record requirements in the fields below instead of
        /// changing the player or the registries. CheckDo, CheckGet and CheckLeft turn it on for
        /// one delegate call.
        /// </summary>
        public bool check = false;
        /// <summary>
        /// Set during a dry run when a helper finds the player short of that stat. The Check
        /// methods return true only when all four are false.
        /// </summary>
        public bool notEnoughMoney = false;
        public bool notEnoughEnergy = false;
        public bool notEnoughFood = false;
        public bool notEnoughMood = false;
        /// <summary>
        /// Filled during a dry run with the IDs a delegate would add or remove, for display or
        /// comparison by callers.
        /// </summary>
        public List<string> addItemsIDs = new List<string>();
        public List<string> removeItemsIDs = new List<string>();
        /// <summary>
        /// Dry-run records of the value passed to each helper. A second call to the same helper
        /// overwrites the first, so only the last value is kept.
        /// </summary>
        public float changeDayIncomeVal = 0f;
        public float requireMoney = 0f;
        public float requireEnergy = 0f;
        public float requireFood = 0f;
        public float requireMood = 0f;
        public float valChangeMaxEnergy = 0f;
        public float valChangeMaxFood = 0f;
        public float valChangeMaxMood = 0f;

        #endregion


        #region private Variables
        private int m_count = 0;
        /// <summary>
        /// Set to Player.Day() each time Get succeeds, and saved through SaveData.
        /// </summary>
        public int Day = 0;
        /// <summary>
        /// Kept between 0 and 1 by the Progress setter, except when it reaches 1 or more on an item
        /// that cannot improve.
        /// </summary>
        private float m_progress = 0f; //0f - 1f
        #endregion

        #region public Property

        public Type ItemType { get; set; }

        public string ID { get; set; }

        public string GroupID { get; set; }

        public int LevelInGroup { get; set; }

        public string DescriptionID { get; set; }

        /// <summary>
        /// Clamps only from above: with MaxCount 1, setting 3 stores 1. Values below zero are not
        /// clamped here.
        /// </summary>
        public int Count {
            get {
                return m_count;
            } set {
                m_count = value;
                if (m_count > MaxCount) {
                    m_count = MaxCount;
                }
            }
        }

        public int MaxCount { get; set; }

        public bool Destroyable { get; set; }

        public bool Improvable { get; set; }

        /// <summary>
        /// A value of 1 or more calls TryImprove. For example, 0.8 plus 0.5 gives 1.3, and on an
        /// improvable owned item OnImprove runs and the value is reset to exactly 1. A negative
        /// value is raised to 0.
        /// </summary>
        public float Progress {
            get {
                return m_progress;
            } set {
                m_progress = value;

                if (m_progress >= 1f) {
                    TryImprove();
                }
                else if (m_progress < 0f) {
                    m_progress = 0f;
                }
            }
        }

        #endregion

        #region constructor & Destructor
        /// <summary>
        /// Shortest form: no description or group, level 0, MaxCount 1, destroyable, type none.
        /// </summary>
        public Item(string ID, OnCheckDelegate checkDelegate, OnDoDelegate doDelegate) :
            this(ID, string.Empty, string.Empty, 0, 1, true, Type.none, checkDelegate, doDelegate) {
        }

        public Item(string ID, string DescriptionID, Type t, OnCheckDelegate checkDelegate, OnDoDelegate doDelegate) :
            this(ID, DescriptionID, string.Empty, 0, 1, true, t, checkDelegate, doDelegate) {
        }


        public Item(string ID, string DescriptionID, string GroupID, int LevelInGroup, Type t, OnCheckDelegate checkDelegate, OnDoDelegate doDelegate, OnGetDelegate onGetDelegate = null, OnLeftDelegate onLeftDelegate = null, OnImproveDelegate onImproveDelegate = null) :
            this(ID, DescriptionID, GroupID, LevelInGroup, 1, true, t, checkDelegate, doDelegate, onGetDelegate, onLeftDelegate, onImproveDelegate) {
        }


        /// <summary>
        /// MaxCount is assigned before Count = 0, so the clamping Count setter compares against the
        /// real limit.
        /// </summary>
        public Item(string ID, string DescriptionID, string GroupID, int LevelInGroup, int MaxCount, bool Destroyable, Type t, OnCheckDelegate checkDelegate, OnDoDelegate doDelegate, OnGetDelegate onGetDelegate = null, OnLeftDelegate onLeftDelegate = null, OnImproveDelegate onImproveDelegate = null) {


            this.ID = ID;
            this.GroupID = GroupID;
            this.LevelInGroup = LevelInGroup;
            this.DescriptionID = DescriptionID;
            this.MaxCount = MaxCount;
            this.Destroyable = Destroyable;
            Count = 0;
            Day = 0;
            ItemType = t;
            m_onCheckDelegate = checkDelegate;
            m_onDoDelegate = doDelegate;
            m_onGetDelegate = onGetDelegate;
            m_onLeftDelegate = onLeftDelegate;
            m_onImproveDelegate = onImproveDelegate;

            // Passing an improve delegate makes the item improvable and forces it to a single
            // destroyable copy, overriding the MaxCount and Destroyable arguments.
            if (onImproveDelegate != null) {
                Improvable = true;
                this.MaxCount = 1;
                this.Destroyable = true;
            }
        }

        #endregion

        #region ItemState
        /// <summary>
        /// Does nothing when the item is not destroyable or none is held. OnLeft runs only after an
        /// actual decrease.
        /// </summary>
        public void Destroy() {
            if (Destroyable && Count > 0) {
                Count--;
                OnLeft();
            }
        }

        /// <summary>
        /// Each pass goes through the single Destroy, so destroying 5 when 2 are held removes 2,
        /// and the rest of the calls do nothing.
        /// </summary>
        public void Destroy(int count) {
            for (int i = 0; i < count; i++) {
                Destroy();
            }
        }

        /// <summary>
        /// Does nothing when the item is already at MaxCount. Progress is reset before OnGet runs,
        /// and Day is stamped after it.
        /// </summary>
        public void Get() {
            if (Count < MaxCount) {
                Count++;
                Progress = 0f;
                OnGet();
                Day = Player.Day();
            }
        }

        /// <summary>
        /// Stops adding once MaxCount is reached. The remaining passes do nothing and report
        /// nothing.
        /// </summary>
        public void Get(int count) {
            for (int i = 0; i < count; i++) {
                Get();
            }
        }

        #endregion

        #region Delegate Method
        /// <summary>
        /// Returns false when no check delegate was supplied.
        /// </summary>
        public bool OnCheck() {
            if (m_onCheckDelegate == null) {
                return false;
            }

            return m_onCheckDelegate(this);
        }

        /// <summary>
        /// During a dry run the check flag alone allows the call, so requirements can be measured
        /// for an item not yet held. Otherwise the check delegate must pass and at least one copy
        /// must be held.
        /// </summary>
        public void OnDo() {
            if (((OnCheck() && Count > 0) || check) && m_onDoDelegate != null) {
                m_onDoDelegate(this);
            }
        }

        public void OnGet() {
            if (m_onGetDelegate != null) {
                // Analytics are logged only for real gains, never during CheckGet, and only when
                // googleAnalytics is set.
                if (googleAnalytics && !check) {
                    googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Item").SetEventAction("Get").SetEventLabel(ID));
                }
                m_onGetDelegate(this);
            }
        }

        public void OnLeft() {

            if (m_onLeftDelegate != null) {
                if (googleAnalytics && !check) {
                    googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Item").SetEventAction("Lose").SetEventLabel(ID));
                }
                m_onLeftDelegate(this);
            }
        }

        /// <summary>
        /// Improvement needs a full bar, at least one copy and an improve delegate. Clamping to 1
        /// afterwards stops the value from building up above 1.
        /// </summary>
        public void TryImprove() {
            if (m_progress >= 1f && Count > 0 && Improvable) {
                OnImprove();
                m_progress = 1f;
            }
        }

        public void OnImprove() {

            if (m_onImproveDelegate != null) {
                // The check flag is not tested here, so this event is logged whenever
                // googleAnalytics is set.
                if (googleAnalytics) {
                    googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Item").SetEventAction("Improve").SetEventLabel(ID));
                }
                m_onImproveDelegate(this);
            }
        }
        #endregion

        #region Check method

        /// <summary>
        /// Clears every record from any earlier dry run before OnDo runs the do delegate with check
        /// set. The delegate's helper calls then fill the fields, and the flag is cleared again
        /// before the result is read.
        /// </summary>
        public bool CheckDo() {
            changeDayIncomeVal = 0f;
            this.requireMoney = 0f;
            this.requireEnergy = 0f;
            this.requireFood = 0f;
            this.requireMood = 0f;
            this.valChangeMaxEnergy = 0f;
            this.valChangeMaxFood = 0f;
            this.valChangeMaxMood = 0f;
            addItemsIDs.Clear();
            removeItemsIDs.Clear();
            notEnoughMoney = notEnoughEnergy = notEnoughFood = notEnoughMood = false;
            check = true;

            OnDo();

            check = false;
            return (
                notEnoughMoney == false &&
                notEnoughEnergy == false &&
                notEnoughFood == false &&
                notEnoughMood == false);
        }

        /// <summary>
        /// Same dry run as CheckDo, but it runs the get delegate, without touching Count or Day.
        /// </summary>
        public bool CheckGet() {
            changeDayIncomeVal = 0f;
            this.requireMoney = 0f;
            this.requireEnergy = 0f;
            this.requireFood = 0f;
            this.requireMood = 0f;
            this.valChangeMaxEnergy = 0f;
            this.valChangeMaxFood = 0f;
            this.valChangeMaxMood = 0f;
            addItemsIDs.Clear();
            removeItemsIDs.Clear();
            notEnoughMoney = notEnoughEnergy = notEnoughFood = notEnoughMood = false;
            check = true;

            OnGet();

            check = false;
            return (
                notEnoughMoney == false &&
                notEnoughEnergy == false &&
                notEnoughFood == false &&
                notEnoughMood == false);
        }

        /// <summary>
        /// Same dry run, but it runs the left delegate, without decreasing Count.
        /// </summary>
        public bool CheckLeft() {
            changeDayIncomeVal = 0f;
            this.requireMoney = 0f;
            this.requireEnergy = 0f;
            this.requireFood = 0f;
            this.requireMood = 0f;
            this.valChangeMaxEnergy = 0f;
            this.valChangeMaxFood = 0f;
            this.valChangeMaxMood = 0f;
            addItemsIDs.Clear();
            removeItemsIDs.Clear();
            notEnoughMoney = notEnoughEnergy = notEnoughFood = notEnoughMood = false;
            check = true;

            OnLeft();

            check = false;
            return (
                notEnoughMoney == false &&
                notEnoughEnergy == false &&
                notEnoughFood == false &&
                notEnoughMood == false);
        }

        #endregion

        #region item Method

        /**
         *  changeMoney
         */
        public void ChangeMoney(float val) {
            // Shortage is flagged only for a cost, meaning a negative value. With Money 50,
            // ChangeMoney(-80) compares 50 < 80 and sets notEnoughMoney, while any positive val
            // never flags.
            if (check) {
                requireMoney = val;
                if (Player.Money() < -val && val < 0) {
                    notEnoughMoney = true;
                }
                else {
                    notEnoughMoney = false;
                }
            }
            else {
                Player.ChangeMoney(val);
            }
        }

        /// <summary>
        /// Has no requirement to test, so a dry run only records the value.
        /// </summary>
        public void ChangeDayIncome(float val) {
            if (check) {
                changeDayIncomeVal = val;
            }
            else {
                Player.ChangeDayIncome(val);
            }
        }

        public void ChangeEnergy(float val) {
            if (check) {
                requireEnergy = val;
                // Unlike the money check this has no sign test. With Energy 10, ChangeEnergy(-15)
                // flags a shortage because 10 < 15, while any positive val passes as long as
                // Energy is not negative.
                if (Player.Energy() < -val) {
                    notEnoughEnergy = true;
                }
                else {
                    notEnoughEnergy = false;
                }
            }
            else {
                Player.ChangeEnergy(val);
            }
        }

        public void ChangeFood(float val) {
            if (check) {
                requireFood = val;
                if (Player.Food() < -val) {
                    notEnoughFood = true;
                }
                else {
                    notEnoughFood = false;
                }
            }
            else {
                Player.ChangeFood(val);
            }
        }

        public void ChangeMood(float val) {
            if (check) {
                requireMood = val;
                if (Player.Mood() < -val) {
                    notEnoughMood = true;
                }
                else {
                    notEnoughMood = false;
                }
            }
            else {
                Player.ChangeMood(val);
            }
        }

        /// <summary>
        /// Max-stat changes are only recorded in a dry run and never make the Check methods fail.
        /// </summary>
        public void ChangeMaxEnergy(float val) {

            if (check) {
                valChangeMaxEnergy = val;
            }
            else {
                Player.ChangeMaxEnergy(val);
            }
        }

        public void ChangeMaxFood(float val) {

            if (check) {
                valChangeMaxFood = val;
            }
            else {
                Player.ChangeMaxFood(val);
            }

        }

        public void ChangeMaxMood(float val) {

            if (check) {
                valChangeMaxMood = val;
            }
            else {
                Player.ChangeMaxMood(val);
            }
        }

        public void GiveItemByID(string ID) {
            if (check == false) {
                ItemWorkpieces.GiveItemByID(ID);
            }
            else {
                // A dry run looks up the target item and records it only when its type is not
                // none.
                bool noneType = ItemWorkpieces.GetItemByID(ID).ItemType == Type.none;

                if (noneType == false) {
                    addItemsIDs.Add(ID);
                }
            }
        }

        /// <summary>
        /// Each pass goes through the single-ID overload, so in a dry run the same ID is added to
        /// addItemsIDs once per copy.
        /// </summary>
        public void GiveItemByID(string ID, int count) {
            for (int i = 0; i < count; i++) {
                GiveItemByID(ID);
            }
        }

        public void ReplaceItems(string from, string to) {
            if (check == false) {
                ItemWorkpieces.ReplaceItems(from, to);
            }
            else {
                // The target is recorded only when its type is not none, but the source ID is
                // always recorded as removed.
                bool noneType = ItemWorkpieces.GetItemByID(to).ItemType == Type.none;

                if (noneType == false) {
                    addItemsIDs.Add(to);
                }

                removeItemsIDs.Add(from);
            }
        }

        /// <summary>
        /// Events are skipped entirely during a dry run, so they leave no record.
        /// </summary>
        public void DoEventByID(string ID) {
            if (check == false) {
                EventWorkpieces.DoEventByID(ID);
            }

        }

        public void DestroyItemByID(string ID) {
            if (check == false) {
                ItemWorkpieces.DestroyItemByID(ID);
            }
            else {
                removeItemsIDs.Add(ID);
            }

        }

        /// <summary>
        /// Like events, group removal leaves no trace in a dry run, so removeItemsIDs does not list
        /// these items.
        /// </summary>
        public void DestroyAllItemsFromGroup(string ID) {
            if (check == false) {
                ItemWorkpieces.DestroyAllItemsFromGroup(ID);
            }

        }

        /// <summary>
        /// Adds to another item's Progress through its setter, so reaching 1 can improve that item.
        /// Unknown IDs are ignored, and a dry run records nothing.
        /// </summary>
        public void ChangeProgress(string ID, float val) {
            if (check == false) {
                Item getItem = ItemWorkpieces.GetItemByID(ID);
                if (getItem != null) {
                    getItem.Progress += val;
                }
            }
        }

        #endregion
    }
}
