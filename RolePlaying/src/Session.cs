using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;
using RolePlayingGameData;

namespace RolePlaying
{
    /// <summary>
    /// The state of one game: the player, the current quest, and the minigames and quest
    /// characters that can be encountered.
    /// </summary>
    static class Session
    {
        #region Fields and Properties

        /// <summary>
        /// The outcome of the last minigame, set by the minigame and read by its caller.
        /// </summary>
        public static bool miniGameSuccess = false;

        static ScreenManager screenManager;

        static Player player;
        public static Player Player
        {
            get { return player; }
        }

        static Quest quest;
        public static Quest Quest
        {
            get { return quest; }
        }

        static List<MapEntry<Minigame>> minigames = new List<MapEntry<Minigame>>();
        public static List<MapEntry<Minigame>> Minigames
        {
            get { return minigames; }
        }

        static List<MapEntry<QuestNpc>> questNpcs = new List<MapEntry<QuestNpc>>();

        static readonly string[] minigameNames =
            { "Breakout", "Catapult", "Dinosaur", "Gem", "Hangman", "River", "Space", "Train" };
        static readonly string[] questNpcNames = { "Professor", "Librarian" };
        const string defaultPlayerAssetName = @"Characters\Players\Player";
        const string questAssetName = @"Quests\TalkToProfessor";

        static string SaveFilePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                    Environment.SpecialFolderOption.Create), "RolePlaying", "PlayerSaveData.xml");
            }
        }

        #endregion

        #region Starting and Saving

        /// <summary>
        /// Loads the player named in the save file (or the default player), the quest, and the
        /// session's entries.
        /// </summary>
        public static void StartNewSession(ScreenManager screenManager)
        {
            ContentManager content = screenManager.Game.Content;
            Session.screenManager = screenManager;

            string playerAssetName = defaultPlayerAssetName;
            if (File.Exists(SaveFilePath))
            {
                using (FileStream stream = File.OpenRead(SaveFilePath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(PlayerSaveData));
                    playerAssetName = ((PlayerSaveData)serializer.Deserialize(stream)).assetName;
                }
            }
            player = content.Load<Player>(playerAssetName);
            player.AssetName = playerAssetName;

            quest = content.Load<Quest>(questAssetName);

            minigames = new List<MapEntry<Minigame>>();
            foreach (string contentName in minigameNames)
            {
                MapEntry<Minigame> entry = new MapEntry<Minigame>();
                entry.ContentName = contentName;
                entry.Content = (Minigame)content.Load<Minigame>(Path.Combine("Minigames", contentName)).Clone();
                minigames.Add(entry);
            }

            questNpcs = new List<MapEntry<QuestNpc>>();
            foreach (string contentName in questNpcNames)
            {
                MapEntry<QuestNpc> entry = new MapEntry<QuestNpc>();
                entry.ContentName = contentName;
                entry.Content = content.Load<QuestNpc>(Path.Combine("Characters", "QuestNpcs", contentName));
                questNpcs.Add(entry);
            }
        }

        /// <summary>
        /// Writes the player's save data, which the next session loads the player from.
        /// </summary>
        public static void SaveSession()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SaveFilePath));
            using (FileStream stream = File.Create(SaveFilePath))
            {
                new XmlSerializer(typeof(PlayerSaveData)).Serialize(stream, new PlayerSaveData(player));
            }
        }

        #endregion

        #region Encounters

        /// <summary>
        /// The content names of every minigame and then every quest character, in order.
        /// </summary>
        public static List<string> GetContentNames()
        {
            List<string> contentNames = minigames.ConvertAll(entry => entry.ContentName);
            contentNames.AddRange(questNpcs.ConvertAll(entry => entry.ContentName));
            return contentNames;
        }

        /// <summary>
        /// Opens the screens of the entry with the given content name; false when the session
        /// holds no such entry.
        /// </summary>
        public static bool Encounter(string contentName)
        {
            MapEntry<Minigame> minigameEntry = minigames.Find(entry => entry.ContentName == contentName);
            if (minigameEntry != null)
            {
                screenManager.AddScreen(new MinigameScreen(minigameEntry));
                return true;
            }
            MapEntry<QuestNpc> questNpcEntry = questNpcs.Find(entry => entry.ContentName == contentName);
            if (questNpcEntry != null)
            {
                EncounterQuestNpc(questNpcEntry);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Once the quest's requirements are met, the character speaks each completion line,
        /// the first on top; otherwise its line for the quest.
        /// </summary>
        static void EncounterQuestNpc(MapEntry<QuestNpc> questNpcEntry)
        {
            if (quest.Stage == Quest.QuestStage.RequirementsMet)
            {
                for (int i = quest.CompletionMessage.Count - 1; i >= 0; i--)
                {
                    screenManager.AddScreen(new QuestNpcScreen(questNpcEntry, true, i));
                }
            }
            else
            {
                screenManager.AddScreen(new QuestNpcScreen(questNpcEntry, false, 0));
            }
        }

        /// <summary>
        /// Takes a won minigame out of the session; an entry already gone is left as it is.
        /// </summary>
        public static void RemoveMinigames(MapEntry<Minigame> minigameEntry)
        {
            minigames.Remove(minigameEntry);
        }

        #endregion
    }
}
