using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;

namespace RolePlayingGameData
{
    /// <summary>
    /// A task of the story. Its content holds the name and the completion message; the stage is
    /// the state of play.
    /// </summary>
    public class Quest : WorldObject
    {
        public enum QuestStage
        {
            InProgress,
            RequirementsMet,
            Completion
        }

        QuestStage stage = QuestStage.InProgress;
        [ContentSerializerIgnore]
        public QuestStage Stage
        {
            get { return stage; }
            set { stage = value; }
        }

        /// <summary>
        /// The lines shown one after another when the quest is completed.
        /// </summary>
        List<string> completionMessage = new List<string>();
        public List<string> CompletionMessage
        {
            get { return completionMessage; }
            set { completionMessage = value; }
        }

        public class QuestReader : ContentTypeReader<Quest>
        {
            protected override Quest Read(ContentReader input, Quest existingInstance)
            {
                Quest quest = existingInstance;
                if (quest == null)
                {
                    quest = new Quest();
                }
                input.ReadRawObject<WorldObject>(quest);
                quest.CompletionMessage = input.ReadObject<List<string>>();
                return quest;
            }
        }
    }
}
