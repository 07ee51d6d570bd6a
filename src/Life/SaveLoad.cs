/*
 * Collects the player state, the save lists of items, events, achievements and objectives, and the
 * event log into one record, and writes it with BinaryFormatter. Load reads that record back and
 * hands each part to its owner.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Life
{
    /// <summary>
    /// Saves the whole game into one file in the persistent data folder and reads it back.
    /// </summary>
    public class SaveLoad
    {
        private const string FILE_NAME = "savegame.dat";

        [System.Serializable]
        class SaveData
        {
            public PlayerState Player;
            public List<Item.SaveData> Items;
            public List<Event.SaveData> Events;
            public List<Achievement.SaveData> Achievements;
            public List<Objective.SaveData> Objectives;
            public EventLog Log;
        }

        private static string FilePath()
        {
            return Path.Combine(Application.persistentDataPath, FILE_NAME);
        }

        public static void Save()
        {
            SaveData data = new SaveData();
            // The live state object is stored, so the file holds its values as of this call.
            data.Player = Player.Instance.State;
            data.Items = ItemWorkpieces.GetSaveData();
            data.Events = EventWorkpieces.GetSaveData();
            data.Achievements = AchievementWorkpieces.GetSaveData();
            data.Objectives = ObjectiveWorkpieces.GetSaveData();
            data.Log = EventLog.Instance;

            BinaryFormatter bf = new BinaryFormatter();
            // File.Create overwrites an earlier save.
            using (FileStream file = File.Create(FilePath()))
            {
                bf.Serialize(file, data);
            }
        }

        /// <summary>
        /// Does nothing when there is no save yet.
        /// </summary>
        public static void Load()
        {
            if (!File.Exists(FilePath()))
                return;

            SaveData data;
            BinaryFormatter bf = new BinaryFormatter();
            using (FileStream file = File.OpenRead(FilePath()))
            {
                // The whole file is read before any state is replaced, so a failing read or cast
                // leaves the game as it was.
                data = (SaveData)bf.Deserialize(file);
            }

            // The player gets the loaded object itself as its State.
            Player.Instance.State = data.Player;
            ItemWorkpieces.Instance.SetItems(data.Items);
            EventWorkpieces.Instance.SetEvents(data.Events);
            AchievementWorkpieces.Instance.SetAchievements(data.Achievements);
            // An empty objective list leaves the current Done flags as they are.
            ObjectiveWorkpieces.Instance.SetObjectives(data.Objectives);
            EventLog.Instance.SetEventLog(data.Log);
        }
    }
}
