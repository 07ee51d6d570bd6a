using UnityEngine;

namespace Life
{
    /// <summary>
    /// Achievement that unlocks once: a successful OnDo marks it Occured and fires the event named
    /// "Event_" plus its ID.
    /// </summary>
    public class Achievement : Action
    {
        public Achievement(string ID, OnCheckDelegate checkDelegate, OnDoDelegate doDelegate)
            : base(ID, checkDelegate, doDelegate)
        {
            Occured = false;
        }

        #region Save data

        public SaveData GetSaveData()
        {
            SaveData saveData = new SaveData();
            saveData.ID = ID;
            saveData.Occured = Occured;
            return saveData;
        }

        [System.Serializable]
        public class SaveData
        {
            public string ID;
            public bool Occured;
        }

        #endregion Save data

        #region Realize interface

        public bool Occured
        {
            get;
            set;
        }

        public override void OnDo()
        {
            // The check runs again here so an achievement whose condition is false is never marked
            // Occured; base.OnDo still checks it once more before running the do-delegate. A dry
            // run marks nothing.
            if (!check && OnCheck())
            {
                Occured = true;
                EventWorkpieces.DoEventByID("Event_" + ID);
            }
            base.OnDo();
        }

        #endregion Realize interface
    }
}
