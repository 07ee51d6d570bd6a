/*
 * Wraps a player action as a condition delegate and a body delegate, and lets the same body either
 * apply its effects or be dry-run to learn what it would need. The body calls the helpers below;
 * each reads the shared check flag and, when it is set, records amounts or item IDs and flags
 * shortfalls instead of touching Player or ItemWorkpieces. CheckDo clears those records, sets the
 * flag, runs OnDo, clears it again and reports whether any resource fell short. Outside CheckDo,
 * OnDo runs the body only when the condition holds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Life
{	
	public class Action {

        /// <summary>
        /// The Google analytics v3.
        /// </summary>
        public GoogleAnalyticsV3 googleAnalytics;

        private OnCheckDelegate m_onCheckDelegate;
        private OnDoDelegate m_onDoDelegate;

        /// <summary>
        /// Enum item for category.
        /// </summary>
        public enum Categories
        {
            /// <summary>
            /// The none.
            /// </summary>
            none,
            /// <summary>
            /// The job.
            /// </summary>
            job,
            /// <summary>
            /// The buysell.
            /// </summary>
            buysell,
            /// <summary>
            /// The skill.
            /// </summary>
            skill
        }

        public Categories Category;
		public bool Vital;

        /// <summary>
        /// Shorthand with an empty description ID, category none and not vital.
        /// </summary>
        public Action(string ID, OnCheckDelegate checkDelegate, OnDoDelegate doDelegate)
            : this(ID, string.Empty, checkDelegate, doDelegate, Categories.none, false)
        {
        }

        public Action(string ID, string DescriptionID, OnCheckDelegate checkDelegate, OnDoDelegate doDelegate, Categories cat = Categories.none, bool vital = false)
        {
            m_onCheckDelegate = checkDelegate;
            m_onDoDelegate = doDelegate;

            this.ID = ID;
            this.DescriptionID = DescriptionID;
            this.Category = cat;
            this.Vital = vital;
            // GameObject.Find returns null when no active object named GAv3 exists, and
            // GetComponent would then throw, so every Action, Achievements included, can only be
            // built while that object is in the scene.
            googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        }

        public string ID { get; set; }
        public string DescriptionID { get; set; }
        public delegate bool OnCheckDelegate(Action act);

        public delegate void OnDoDelegate(Action act);



		/// <summary>
		/// проверка - должно ли исполняться действие
		/// </summary>
		/// <returns><c>true</c>, if do was checked, <c>false</c> otherwise.</returns>
        #region Check method
        public bool CheckDo()
        {
            // Results of an earlier dry run are cleared first; each Change helper overwrites its
            // field and flag on every call, so when the body changes one resource twice only the
            // last call counts.
            requireMoney = 0;
            requireEnergy = 0;
            requireFood = 0;
            requireMood = 0;

            valChangeMaxEnergy = 0;
            valChangeMaxFood = 0;
            valChangeMaxMood = 0;

            addItemsIDs.Clear();
            removeItemsIDs.Clear();
            notEnoughMoney = notEnoughEnergy = notEnoughFood = notEnoughMood = false;

            check = true;
            // OnDo is virtual, so an override such as the one in Achievement also sees check set
            // and can skip its side effects.
            OnDo();
            check = false;
            // Only the four resource shortfalls decide the result; item lists and max-value
            // changes are left for the caller to read. Example: Money 10, Energy 4, body calls
            // ChangeMoney(-15) and ChangeEnergy(-2): notEnoughMoney is set, so this returns false.
            return !(notEnoughMoney || notEnoughEnergy || notEnoughFood || notEnoughMood);

        }
        #endregion Check method

        public System.Collections.Generic.List<string> addItemsIDs = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> removeItemsIDs = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Shared mode flag read by every helper below; true only while CheckDo is running OnDo.
        /// </summary>
        public bool check = false;
        public bool notEnoughMoney = false;
        public bool notEnoughEnergy = false;
        public bool notEnoughFood = false;
        public bool notEnoughMood = false;

        public float requireMoney = 0;
        public float requireEnergy = 0;
        public float requireFood = 0;
        public float requireMood = 0;

        public float valChangeMaxEnergy = 0;
        public float valChangeMaxFood = 0;
        public float valChangeMaxMood = 0;


        #region Methods

        public void ChangeMoney(float val)
        {
            if (check)
            {
                this.requireMoney = val;
                // Only a cost can fall short: with Money 10, ChangeMoney(-15) flags since 10 < 15,
                // while ChangeMoney(20) never flags.
                if ((Player.Money() < -val) && (val < 0))
                {
                    notEnoughMoney = true;
                }
                else
                {
                    notEnoughMoney = false;
                }
            }
            else
            {
                Player.ChangeMoney(val);
            }
        }

        public void ChangeEnergy(float val)
        {
            if (check)
            {
                this.requireEnergy = val;
                // With Energy 4, ChangeEnergy(-5) flags since 4 < 5.
                if (Player.Energy() < -val)
                {
                    notEnoughEnergy = true;
                }
                else
                {
                    notEnoughEnergy = false;
                }
            }
            else
            {
                Player.ChangeEnergy(val);
            }
        }

        public void ChangeFood(float val)
        {
            if (check)
            {
                this.requireFood = val;
                if (Player.Food() < -val)
                {
                    notEnoughFood = true;
                }
                else
                {
                    notEnoughFood = false;
                }
            }
            else
            {
                Player.ChangeFood(val);
            }
        }

        public void ChangeMood(float val)
        {
            if (check)
            {
                this.requireMood = val;
                if (Player.Mood() < -val)
                {
                    notEnoughMood = true;
                }
                else
                {
                    notEnoughMood = false;
                }
            }
            else
            {
                Player.ChangeMood(val);
            }
        }

        /// <summary>
        /// Max-value changes are only recorded in a dry run and never raise a shortfall flag.
        /// </summary>
        public void ChangeMaxEnergy(float val)
        {
            if (check)
            {
                this.valChangeMaxEnergy = val;
            }
            else
            {
                Player.ChangeMaxEnergy(val);
            }
        }

        public void ChangeMaxFood(float val)
        {
            if (check)
            {
                this.valChangeMaxFood = val;
            }
            else
            {
                Player.ChangeMaxFood(val);
            }
        }

        public void ChangeMaxMood(float val)
        {
            if (check)
            {
                this.valChangeMaxMood = val;
            }
            else
            {
                Player.ChangeMaxMood(val);
            }
        }

        public void GiveItemByID(string ID)
        {
            if (!check)
            {
                ItemWorkpieces.GiveItemByID(ID);
            }
            else
            {
                // Only IDs whose item has a type other than none are listed for addition.
                if (ItemWorkpieces.GetItemByID(ID).ItemType != Item.Type.none)
                {
                    this.addItemsIDs.Add(ID);

                }
            }
        }

        /// <summary>
        /// Delegates each unit to the single-item overload, so a count of 3 lists the ID three
        /// times in a dry run, and a count of zero or less does nothing.
        /// </summary>
        public void GiveItemByID(string ID, int count)
        {
            for (int i = 0; i < count; i++)
            {
                this.GiveItemByID(ID);
            }
        }

        public void ReplaceItems(string from, string to)
        {
            if (!check)
            {
                ItemWorkpieces.ReplaceItems(from, to);
            }
            else
            {
                if (ItemWorkpieces.GetItemByID(to).ItemType != Item.Type.none)
                {

                    this.addItemsIDs.Add(to);
                }
                // The source ID is recorded for removal even when the target is not listed for
                // addition.
                this.removeItemsIDs.Add(from);
            }
        }


        /// <summary>
        /// Events, group destruction, progress changes and the dollar bonus below leave no dry-run
        /// record, so CheckDo neither reports nor blocks them.
        /// </summary>
        public void DoEventByID(string ID)
        {
            if (!check)
            {
                EventWorkpieces.DoEventByID(ID);
            }
        }

        public void DestroyItemByID(string ID)
        {
            if (!check)
            {
                ItemWorkpieces.DestroyItemByID(ID);
            }
            else
            {
                this.removeItemsIDs.Add(ID);
            }
        }


        public void DestroyAllItemsFromGroup(string ID)
        {
            if (!check)
            {
                ItemWorkpieces.DestroyAllItemsFromGroup(ID);
            }
        }

        public void ChangeProgress(string ID, float val)
        {
            if (!check)
            {
                Item it = ItemWorkpieces.GetItemByID(ID);
                // A missing item only logs an error; the rest of the body still runs.
                if (it != null) {
                    it.Progress += val;
                } else {
                    Debug.LogError("Not found " + ID);
                }
            }
        }

        public void ChangeProgressGroup(string GroupID, float val)
        {
            if (!check)
            {
                Item it = ItemWorkpieces.GetItemFromGroup(GroupID);
                if (it != null) {
                    it.Progress += val;
                }  else {
                    Debug.LogError("Not found item from group " + GroupID);
                }
            }
        }

        public void GiveDollar()
        {
            if (!check)
                MonoBehaviourSingleton<EarnDollarBonusScript>.Instance.GiveDollar();
        }

        #endregion Methods

        /// <summary>
        /// Этот метод нужно переопределять
        /// </summary>
        /// <returns><c>true</c>, if check was called, <c>false</c> otherwise.</returns>
        #region Realize interface

        public virtual bool OnCheck()
        {
            // An action with no condition delegate never passes its check.
            return m_onCheckDelegate != null ? m_onCheckDelegate(this) : false;
        }

        public virtual void OnDo()
        {
            // Outside a dry run the delegate runs only when the check passes; during a dry run it
            // runs whatever the check says.
            if ((OnCheck() || check) && m_onDoDelegate != null)
            {
                // During CheckDo this runs even when OnCheck fails, so requirements are gathered
                // for actions whose condition is not met.
                m_onDoDelegate(this);
            }
        }

        #endregion Realize interface
	}	
}
