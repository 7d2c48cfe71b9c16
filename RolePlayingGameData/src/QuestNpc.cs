/*
 * Carries a character's data plus twenty-nine dialogue strings through the content pipeline. When
 * the pipeline deserializes the source content it fills these properties. QuestNpcWriter then
 * writes the Character part followed by each string, and at load time QuestNpcReader reads them
 * back in the same sequence. The built data holds no property names, so only a string's position
 * decides which property it fills. The name comes first, so IntroductionDialogue is the second
 * string of a QuestNpc and StopVillainDialogue the thirtieth.
 */
using Microsoft.Xna.Framework.Content;

namespace RolePlayingGameData
{
    /// <summary>
    /// A character who speaks a line for each quest. A line its content does not give stays an
    /// empty string, and the character then falls back to the introduction.
    /// </summary>
    public class QuestNpc : Character
    {
        #region Dialogue

        /// <summary>
        /// Optional lets the source leave an element out, and the property then keeps its ""
        /// initializer. The writer therefore sends an empty string, where a null would make
        /// BinaryWriter.Write(string) throw.
        /// </summary>
        [ContentSerializer(Optional = true)]
        public string IntroductionDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string TalkToProfessorDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string FindWrenchDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string TalkToLibrarianDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string FindManualDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string SaveProfessorDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string GoToLibraryDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string SaveRussellDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string ClueInOrchardDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string ProfessorMapDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string PickUpMapDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string SaveJosephDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string FindGoldDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string BuyJosephDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string JournalClueDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string SaveSarahDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string SwordClueDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string ProfessorSwordDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string SaveAustinDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string GoToArmoryDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string SaveKingdomDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string PapyrusClueDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string SarahPapyrusDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string CarbonDatePapyrusDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string SaveEthanDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string BringEthanToPresentDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string GoToFutureDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string FindKeysDialogue { get; set; } = "";
        [ContentSerializer(Optional = true)]
        public string StopVillainDialogue { get; set; } = "";

        #endregion

        /// <summary>
        /// The runtime creates this reader from the assembly-qualified name that QuestNpcWriter
        /// reports, so the nested class has to stay public and keep its name for content already
        /// built against it.
        /// </summary>
        public class QuestNpcReader : ContentTypeReader<QuestNpc>
        {
            /// <summary>
            /// The dialogues are read in the order they are declared above.
            /// </summary>
            protected override QuestNpc Read(ContentReader input, QuestNpc existingInstance)
            {
                // existingInstance is null when a QuestNpc is loaded as an asset of its own, and a
                // new object is made. A non-null instance is filled in place instead of replaced.
                QuestNpc questNpc = existingInstance;
                if (questNpc == null)
                {
                    questNpc = new QuestNpc();
                }
                // The base part comes first. CharacterReader hands this same object on to
                // WorldObjectReader, which reads the name. Neither of those readers creates an
                // instance, so both depend on the one made above.
                input.ReadRawObject<Character>(questNpc);
                // Each ReadString takes the next length-prefixed string, and this sequence must
                // match QuestNpcWriter.Write line for line. One missing or extra call shifts every
                // later dialogue. For example, dropping the FindWrenchDialogue read would load the
                // FindWrench text into TalkToLibrarianDialogue and leave one string unread at the
                // end.
                questNpc.IntroductionDialogue = input.ReadString();
                questNpc.TalkToProfessorDialogue = input.ReadString();
                questNpc.FindWrenchDialogue = input.ReadString();
                questNpc.TalkToLibrarianDialogue = input.ReadString();
                questNpc.FindManualDialogue = input.ReadString();
                questNpc.SaveProfessorDialogue = input.ReadString();
                questNpc.GoToLibraryDialogue = input.ReadString();
                questNpc.SaveRussellDialogue = input.ReadString();
                questNpc.ClueInOrchardDialogue = input.ReadString();
                questNpc.ProfessorMapDialogue = input.ReadString();
                questNpc.PickUpMapDialogue = input.ReadString();
                questNpc.SaveJosephDialogue = input.ReadString();
                questNpc.FindGoldDialogue = input.ReadString();
                questNpc.BuyJosephDialogue = input.ReadString();
                questNpc.JournalClueDialogue = input.ReadString();
                questNpc.SaveSarahDialogue = input.ReadString();
                questNpc.SwordClueDialogue = input.ReadString();
                questNpc.ProfessorSwordDialogue = input.ReadString();
                questNpc.SaveAustinDialogue = input.ReadString();
                questNpc.GoToArmoryDialogue = input.ReadString();
                questNpc.SaveKingdomDialogue = input.ReadString();
                questNpc.PapyrusClueDialogue = input.ReadString();
                questNpc.SarahPapyrusDialogue = input.ReadString();
                questNpc.CarbonDatePapyrusDialogue = input.ReadString();
                questNpc.SaveEthanDialogue = input.ReadString();
                questNpc.BringEthanToPresentDialogue = input.ReadString();
                questNpc.GoToFutureDialogue = input.ReadString();
                questNpc.FindKeysDialogue = input.ReadString();
                // This is the last string of the object. A dialogue added after
                // StopVillainDialogue in the writer needs a matching read added here, at the same
                // place.
                questNpc.StopVillainDialogue = input.ReadString();
                return questNpc;
            }
        }
    }
}
