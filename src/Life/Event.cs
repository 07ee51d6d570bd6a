/*
 * Events are conditional actions: when one fires, it marks itself as occurred, can append an entry
 * to the shared event log with the player's current day, and can send an analytics hit. EventLog
 * is a lazily created single instance that keeps two lists, the full history and the new events,
 * and every Log call appends the same entry to both. SaveData keeps only the ID and the occurred
 * flag, so the other settings must come from constructing the event again.
 */
using UnityEngine;

namespace Life
{
    public class Event : Action
    {
        /// <summary>
        /// ID : ID of this event
        /// chance : The chance of this event to happen(0~1)
        /// checkDelegate : Conditions for this event
        /// doDelegate : Resulting action when this event occurs
        /// once : True if this event only occurs once.
        /// share: Was this action shared on social media
        /// </summary>
        public Event(string ID, float chance, OnCheckDelegate checkDelegate, OnDoDelegate doDelegate, bool once = false, bool log = true, bool share = false)
            : base(ID, checkDelegate, doDelegate)
        {
            Chance = chance;
            Once = once;
            Occured = false;
            Log = log;
            Share = share;
        }

        public SaveData GetSaveData()
        {
            return new SaveData() { ID = ID, Occured = Occured };
        }

        [System.Serializable]
        public class SaveData
        {
            public string ID;
            public bool Occured;
        }

        public float Chance { get; set; }
        public bool Once { get; set; }
        public bool Occured { get; set; }
        public bool Log { get; set; }
        public bool Share { get; set; }

        public override void OnDo()
        {
            // An event marked once that has already fired returns here, so base.OnDo is skipped as
            // well.
            if (Once && Occured)
                return;

            // A dry run only records what the do-delegate would change.
            if (!check && OnCheck())
            {
                Occured = true;

                if (Log)
                {
                    // Entries logged from events always record turn 1, paired with the player's
                    // current day.
                    EventLog.Log(ID, Player.Instance.State.Day, 1, Share);
                }
                // Game Log
                if (googleAnalytics)
                {
                    googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Event Occured").SetEventAction(ID));
                }
            }
            // Reached whenever the once guard did not return, even if the check failed or during a
            // dry run.
            base.OnDo();
        }        
    }

    [System.Serializable]
    class EventLog
    {
        static EventLog m_instance;

        System.Collections.Generic.List<LogMessage> m_list;
        System.Collections.Generic.List<LogMessage> m_newEvents;

        private EventLog()
        {
            m_list = new System.Collections.Generic.List<LogMessage>();
            m_newEvents = new System.Collections.Generic.List<LogMessage>();
        }

        public static EventLog Instance
        {
            get
            {
                // Created on first access, so static calls never see a null instance.
                if (m_instance == null)
                {
                    m_instance = new EventLog();
                }
                return m_instance;
            }
        }

        public void SetEventLog(EventLog e)
        {
            // Takes the other log's list references rather than copying them, so both instances
            // then share the same lists.
            m_list = e.m_list;
            m_newEvents = e.m_newEvents;
        }

        [System.Serializable]
        public struct LogMessage
        {
            public string eventID;
            public int day;
            public int turn;
            public bool share;
        }

        public static System.Collections.Generic.List<LogMessage> GetAll()
        {
            return Instance.m_list;
        }

        public static void SetEventList(System.Collections.Generic.List<LogMessage> l)
        {
            // Replaces only the history list; the new-events list keeps its entries.
            Instance.m_list = l;
        }

        public static System.Collections.Generic.List<LogMessage> GetNew()
        {
            return Instance.m_newEvents;
        }

        public void SetDefault()
        {
            // Clears in place, so lists already returned by GetAll or GetNew become empty too.
            m_list.Clear();
            m_newEvents.Clear();
        }

        public static void Log(string ev, bool share)
        {
            LogMessage v = new LogMessage();

            v.eventID = ev;
            // This overload records day and turn as 0.
            v.day = 0;
            v.turn = 0;
            v.share = share;
            Instance.m_list.Add(v);
            Instance.m_newEvents.Add(v);
        }

        public static void Log(string ev, int day, int turn, bool share)
        {
            LogMessage v = new LogMessage();

            v.eventID = ev;
            v.day = day;
            v.turn = turn;
            v.share = share;
            Instance.m_list.Add(v);
            Instance.m_newEvents.Add(v);
        }
    }
}
