/*
 * Keeps all player stats in one PlayerState object, which SaveLoad writes out and replaces whole
 * on load. The static helpers read or change single stats. Changes to a maximum re-clamp the
 * matching stat, while money and day income have no bounds. OnTurn is the only place the day
 * advances.
 */
namespace Life
{
    /// <summary>
    /// The player's stats; everything the save keeps of the player.
    /// </summary>
    [System.Serializable]
    public class PlayerState
    {
        public int Day;
        public float Money;
        public float DayIncome;
        public float Energy;
        public float MaxEnergy;
        public float Food;
        public float MaxFood;
        public float Mood;
        public float MaxMood;
    }

    /// <summary>
    /// Lazily created singleton holding the player's state; the static helpers all go through
    /// Instance. Energy, food and mood stay between 0 and their maximum.
    /// </summary>
    public class Player
    {
        private static Player m_instance = null;

        private Player()
        {
            SetDefault();
        }

        public static Player Instance
        {
            get
            {
                if (Player.m_instance == null)
                {
                    Player.m_instance = new Player();
                }
                return Player.m_instance;
            }
        }

        public PlayerState State
        {
            get;
            set;
        }

        public void SetDefault()
        {
            // A new PlayerState is created rather than the old one being reset, so an object
            // obtained earlier from State keeps its old values.
            State = new PlayerState();
            State.Day = 1;
            State.Money = 0;
            State.DayIncome = 0;
            // Each stat starts at half of its maximum of 100.
            State.Energy = 50;
            State.MaxEnergy = 100;
            State.Food = 50;
            State.MaxFood = 100;
            State.Mood = 50;
            State.MaxMood = 100;
        }

        /// <summary>
        /// Next day: the day income gathered since the last turn is paid and starts again from 0,
        /// so the owned items add it anew during this turn.
        /// </summary>
        public void OnTurn()
        {
            State.Day++;
            // Example: Money 30 and DayIncome 15 give Money 45 and DayIncome 0 on the next day.
            State.Money += State.DayIncome;
            State.DayIncome = 0;
        }

        #region Static helpers

        public static int Day()
        {
            return Instance.State.Day;
        }

        public static float Money()
        {
            return Instance.State.Money;
        }

        public static float Energy()
        {
            return Instance.State.Energy;
        }

        public static float Food()
        {
            return Instance.State.Food;
        }

        public static float Mood()
        {
            return Instance.State.Mood;
        }

        public static void ChangeMoney(float val)
        {
            // Money is not clamped and can go below zero.
            Instance.State.Money += val;
        }

        public static void ChangeDayIncome(float val)
        {
            Instance.State.DayIncome += val;
        }

        public static void ChangeEnergy(float val)
        {
            // Example with MaxEnergy 100: energy 90 plus 20 gives 100, and 10 minus 30 gives 0.
            Instance.State.Energy = Clamp(Instance.State.Energy + val, Instance.State.MaxEnergy);
        }

        public static void ChangeFood(float val)
        {
            Instance.State.Food = Clamp(Instance.State.Food + val, Instance.State.MaxFood);
        }

        public static void ChangeMood(float val)
        {
            Instance.State.Mood = Clamp(Instance.State.Mood + val, Instance.State.MaxMood);
        }

        public static void ChangeMaxEnergy(float val)
        {
            Instance.State.MaxEnergy += val;
            // Adding 0 applies Clamp again with the new maximum; for example, lowering MaxEnergy
            // from 100 to 80 with energy at 95 leaves energy at 80.
            ChangeEnergy(0);
        }

        public static void ChangeMaxFood(float val)
        {
            Instance.State.MaxFood += val;
            ChangeFood(0);
        }

        public static void ChangeMaxMood(float val)
        {
            Instance.State.MaxMood += val;
            ChangeMood(0);
        }

        private static float Clamp(float val, float max)
        {
            // The maximum is tested before zero, so if max is below zero the result is max.
            if (val > max)
                return max;
            return val < 0 ? 0 : val;
        }

        #endregion Static helpers
    }
}
