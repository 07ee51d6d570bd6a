/*
 * Keeps a single list of Action definitions, filled by InitDefaultActions the first time anything
 * goes through Instance. GetAllActions hands out the live list, while GetCheckedActions returns a
 * new list of the actions whose check delegate passes right now. Add refuses a second action with
 * an existing ID, so the first definition wins. SetDefault clears the list and refills it. Each
 * action's check reads item ownership through ItemWorkpieces, and its effect changes the player
 * and items through the action object passed into the delegate.
 */
using System.Collections.Generic;

namespace Life
{
    /// <summary>
    /// Lazily created singleton holding every action the player can do, keyed by unique ID.
    /// </summary>
    public class ActionWorkpieces
    {
        /// <summary>
        /// Stays null until the first read of Instance. A later read reuses the same object.
        /// </summary>
        private static ActionWorkpieces m_instance = null;
        private List<Action> m_allActions = new List<Action>();

        private ActionWorkpieces()
        {
            // The list is filled as part of construction, so Instance never hands out an empty
            // singleton.
            SetDefault();
        }

        public static ActionWorkpieces Instance
        {
            get
            {
                if (ActionWorkpieces.m_instance == null)
                {
                    ActionWorkpieces.m_instance = new ActionWorkpieces();
                }
                return ActionWorkpieces.m_instance;
            }
        }

        #region public methods

        public static List<Action> GetAllActions()
        {
            // This is the list itself, not a copy, so any change a caller makes to it changes the
            // singleton.
            return Instance.m_allActions;
        }

        /// <summary>
        /// The actions available now; each call runs every check delegate.
        /// </summary>
        public static List<Action> GetCheckedActions()
        {
            // FindAll keeps the list's order, so actions come out in the order InitDefaultActions
            // added them.
            return Instance.m_allActions.FindAll(a => a.OnCheck());
        }

        public void Add(Action e)
        {
            // Lookup is a linear search by ID. A duplicate is logged and dropped, and the earlier
            // action stays.
            if (m_allActions.Find(a => a.ID == e.ID) != null)
            {
                UnityEngine.Debug.LogWarning("Already exist: " + e.ID);
                return;
            }
            m_allActions.Add(e);
        }

        public void SetDefault()
        {
            // Clearing first means a second SetDefault rebuilds the list without tripping the
            // duplicate warning.
            m_allActions.Clear();

            InitDefaultActions();
        }

        #endregion public methods

        #region init
        public void InitDefaultActions()
        {
            // Work, for example, gives +10 money, -20 energy and -10 food. These three basic
            // actions are always available.
            Add(new Action("Action_work", string.Empty, a => { return true; }, a => { a.ChangeMoney(10); a.ChangeEnergy(-20); a.ChangeFood(-10); }, Action.Categories.none, true));
            Add(new Action("Action_eat", string.Empty, a => { return true; }, a => { a.ChangeMoney(-5); a.ChangeFood(30); }, Action.Categories.none, true));
            Add(new Action("Action_sleep", string.Empty, a => { return true; }, a => { a.ChangeEnergy(40); a.ChangeFood(-10); }, Action.Categories.none, true));
            // This is the only default action with a description ID, and it leaves the category
            // and the last flag at the constructor's defaults.
            Add(new Action("Action_earn_dollar", "Action_earn_dollar_desc", a => { return true; }, a => { a.GiveDollar(); }));

            // A job can be taken only while no item of its group is owned, and taking it gives
            // level 1.
            Add(new Action("Action_job_programmer", string.Empty, a => { return ItemWorkpieces.GetItemFromGroup("Job_programmer") == null; }, a => { a.GiveItemByID("Job_programmer_level1"); }, Action.Categories.job));
            Add(new Action("Action_job_sport", string.Empty, a => { return ItemWorkpieces.GetItemFromGroup("Job_sport") == null; }, a => { a.GiveItemByID("Job_sport_level1"); }, Action.Categories.job));
            // Training needs an owned sport job and adds 0.25 to that group's progress for 20
            // energy.
            Add(new Action("Action_train", string.Empty, a => { return ItemWorkpieces.GetItemFromGroup("Job_sport") != null; }, a => { a.ChangeEnergy(-20); a.ChangeProgressGroup("Job_sport", 0.25f); }, Action.Categories.job));
            // Quitting is offered while either job is owned, and it removes every owned item of
            // both job groups.
            Add(new Action("Action_quit_job", string.Empty, a => { return ItemWorkpieces.GetItemFromGroup("Job_programmer") != null || ItemWorkpieces.GetItemFromGroup("Job_sport") != null; }, a => { a.DestroyAllItemsFromGroup("Job_programmer"); a.DestroyAllItemsFromGroup("Job_sport"); }, Action.Categories.job));

            // University is offered only while neither the study nor the degree is owned, and it
            // costs 100.
            Add(new Action("Action_university", string.Empty, a => { return !ItemWorkpieces.Have("Item_university_study") && !ItemWorkpieces.Have("Item_university_degree"); }, a => { a.ChangeMoney(-100); a.GiveItemByID("Item_university_study"); }, Action.Categories.skill));
            // Painting needs both a brush and an easel. It yields one finished picture, +10 mood
            // and -20 energy.
            Add(new Action("Action_paint", string.Empty, a => { return ItemWorkpieces.Have("Item_nogroup_brush") && ItemWorkpieces.Have("Item_nogroup_easel"); }, a => { a.ChangeEnergy(-20); a.ChangeMood(10); a.GiveItemByID("Item_picture_finished_level1"); }, Action.Categories.skill));
            Add(new Action("Action_program", string.Empty, a => { return ItemWorkpieces.Have("Item_university_degree"); }, a => { a.ChangeEnergy(-30); a.GiveItemByID("Item_program_finished_level1"); }, Action.Categories.skill));

            // Each buy action disappears once its item is owned, so the item cannot be bought
            // again while held.
            Add(new Action("Action_buy_brush", string.Empty, a => { return !ItemWorkpieces.Have("Item_nogroup_brush"); }, a => { a.ChangeMoney(-20); a.GiveItemByID("Item_nogroup_brush"); }, Action.Categories.buysell));
            Add(new Action("Action_buy_easel", string.Empty, a => { return !ItemWorkpieces.Have("Item_nogroup_easel"); }, a => { a.ChangeMoney(-40); a.GiveItemByID("Item_nogroup_easel"); }, Action.Categories.buysell));
            Add(new Action("Action_buy_dog", string.Empty, a => { return !ItemWorkpieces.Have("Item_nogroup_dog"); }, a => { a.ChangeMoney(-50); a.GiveItemByID("Item_nogroup_dog"); }, Action.Categories.buysell));
            Add(new Action("Action_buy_bike", string.Empty, a => { return !ItemWorkpieces.Have("Item_nogroup_bike"); }, a => { a.ChangeMoney(-80); a.GiveItemByID("Item_nogroup_bike"); }, Action.Categories.buysell));
            Add(new Action("Action_rent_flat", string.Empty, a => { return !ItemWorkpieces.Have("Item_nogroup_flat"); }, a => { a.ChangeMoney(-150); a.GiveItemByID("Item_nogroup_flat"); }, Action.Categories.buysell));
            // A shop can be opened while fewer than three are owned, at 300 each. GetItemByID must
            // find the shop item, because its Count is read directly.
            Add(new Action("Action_open_shop", string.Empty, a => { return ItemWorkpieces.GetItemByID("Item_nogroup_shop").Count < 3; }, a => { a.ChangeMoney(-300); a.GiveItemByID("Item_nogroup_shop"); }, Action.Categories.buysell));
            // Selling removes one picture and adds 30 money.
            Add(new Action("Action_sell_picture", string.Empty, a => { return ItemWorkpieces.Have("Item_picture_finished_level1"); }, a => { a.DestroyItemByID("Item_picture_finished_level1"); a.ChangeMoney(30); }, Action.Categories.buysell));
        }
        #endregion init
    }
}
