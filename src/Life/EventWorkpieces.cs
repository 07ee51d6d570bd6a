/*
 * Follows the same pattern for Event definitions. The list is filled on the first read of
 * Instance, and IDs are kept unique by Add. DoEventByID runs one event's effect by its ID, and
 * GetCheckedEvents returns a new list of the events whose condition holds. GetSaveData and
 * SetEvents carry each event's occurred flag out to a save and back in.
 */
using System.Collections.Generic;

namespace Life
{
    /// <summary>
    /// Lazily created singleton holding every event, keyed by unique ID; the static helpers all go
    /// through Instance.
    /// </summary>
    public class EventWorkpieces
    {
        private static EventWorkpieces m_instance = null;
        private List<Event> m_allEvents = new List<Event>();

        private EventWorkpieces()
        {
            SetDefault();
        }

        public static EventWorkpieces Instance
        {
            get
            {
                if (EventWorkpieces.m_instance == null)
                {
                    EventWorkpieces.m_instance = new EventWorkpieces();
                }
                return EventWorkpieces.m_instance;
            }
        }

        #region Base methods

        /// <summary>
        /// An unknown ID does nothing.
        /// </summary>
        public static void DoEventByID(string id)
        {
            // Add keeps IDs unique, so Find returns the only event with this ID.
            Event ev = Instance.m_allEvents.Find(a => a.ID == id);

            if (ev == null)
                return;

            // The event's condition is not tested here, so its effect runs even when the check
            // would fail.
            ev.OnDo();
        }

        #endregion Base methods

        #region public methods

        /// <summary>
        /// Events whose condition holds, occurred or not; each call runs every check delegate.
        /// </summary>
        public static List<Event> GetCheckedEvents()
        {
            return Instance.m_allEvents.FindAll(a => a.OnCheck());
        }

        public void Add(Event e)
        {
            if (m_allEvents.Find(a => a.ID == e.ID) != null)
            {
                UnityEngine.Debug.LogWarning("Already exist: " + e.ID);
                return;
            }
            m_allEvents.Add(e);
        }

        public void SetDefault()
        {
            m_allEvents.Clear();

            InitDefaultEvents();
        }

        public static List<Event.SaveData> GetSaveData()
        {
            List<Event.SaveData> listResult = new List<Event.SaveData>();

            foreach (Event ev in Instance.m_allEvents)
            {
                // One entry is produced per event, in list order, including events that never
                // occurred.
                listResult.Add(ev.GetSaveData());
            }

            return listResult;
        }

        /// <summary>
        /// A null or empty list leaves current flags untouched, and events missing from the save
        /// keep their present state.
        /// </summary>
        public void SetEvents(List<Event.SaveData> val)
        {
            if (val == null || val.Count == 0)
            {
                return;
            }
            foreach (Event ev in m_allEvents)
            {
                Event e = ev;
                // The first saved entry with this ID is used, so if the save holds duplicates the
                // later ones are ignored.
                Event.SaveData s = val.Find(q => e.ID == q.ID);
                if (s != null)
                    ev.Occured = s.Occured;
            }
        }

        #endregion public methods

        #region init
        public void InitDefaultEvents()
        {
            // The game-start event always passes its check, has an empty effect, and passes true
            // as the flag.
            Add(new Event("Event_game_begin", 0f, e => { return true; }, e => { }, true));
            Add(new Event("Event_found_money", 0.1f, e => { return true; }, e => { e.ChangeMoney(20); }));
            // The exhibition prize needs a finished picture, and it gives the prize item plus 100
            // money.
            Add(new Event("Event_exhibition_prize", 0.2f, e => { return ItemWorkpieces.Have("Item_picture_finished_level1"); }, e => { e.GiveItemByID("Item_nogroup_picture_exhibition_prize"); e.ChangeMoney(100); }, true, true, true));
            // The first-salary event passes while either job group has an owned item, and it adds
            // 10 mood.
            Add(new Event("Event_first_salary", 1f, e => { return ItemWorkpieces.GetItemFromGroup("Job_programmer") != null || ItemWorkpieces.GetItemFromGroup("Job_sport") != null; }, e => { e.ChangeMood(10); }, true));
            // The check needs at least 20 money, so paying 20 never takes money below zero.
            Add(new Event("Event_dog_sick", 0.05f, e => { return ItemWorkpieces.Have("Item_nogroup_dog") && Player.Money() >= 20; }, e => { e.ChangeMoney(-20); }));

            // This and the following events share one shape: an always-true check, an empty effect
            // and three true flags, the same flags the exhibition prize passes.
            Add(new Event("Event_ach_test", 0f, e => { return true; }, e => { }, true, true, true));
            Add(new Event("Event_ach_first_picture", 0f, e => { return true; }, e => { }, true, true, true));
            Add(new Event("Event_ach_first_program", 0f, e => { return true; }, e => { }, true, true, true));
            Add(new Event("Event_ach_first_exhibition_prize", 0f, e => { return true; }, e => { }, true, true, true));
            Add(new Event("Event_ach_brush_easel", 0f, e => { return true; }, e => { }, true, true, true));
            Add(new Event("Event_ach_begin_university", 0f, e => { return true; }, e => { }, true, true, true));
            Add(new Event("Event_ach_university_degree", 0f, e => { return true; }, e => { }, true, true, true));
            Add(new Event("Event_Ach_job_sport_level7", 0f, e => { return true; }, e => { }, true, true, true));
            Add(new Event("Event_Ach_job_programmer_level7", 0f, e => { return true; }, e => { }, true, true, true));
        }
        #endregion init
    }
}
