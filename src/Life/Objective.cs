namespace Life
{
    /// <summary>
    /// Objective shown while its show check holds; a successful OnDo marks it Done and gives its
    /// reward once. A dry run only records the reward, as for any action.
    /// </summary>
    public class Objective : Action
    {
        private OnCheckDelegate m_onShowDelegate;

        public Objective(string ID, OnCheckDelegate showDelegate, OnCheckDelegate checkDelegate, OnDoDelegate doDelegate)
            : base(ID, checkDelegate, doDelegate)
        {
            m_onShowDelegate = showDelegate;
            Done = false;
        }

        #region Save data

        public SaveData GetSaveData()
        {
            SaveData saveData = new SaveData();
            saveData.ID = ID;
            saveData.Done = Done;
            return saveData;
        }

        [System.Serializable]
        public class SaveData
        {
            public string ID;
            public bool Done;
        }

        #endregion Save data

        #region Realize interface

        public bool Done
        {
            get;
            set;
        }

        public bool OnShow()
        {
            return m_onShowDelegate != null ? m_onShowDelegate(this) : false;
        }

        public override void OnDo()
        {
            if (check)
            {
                base.OnDo();
                return;
            }
            if (!Done && OnCheck())
            {
                Done = true;
                base.OnDo();
            }
        }

        #endregion Realize interface
    }
}
