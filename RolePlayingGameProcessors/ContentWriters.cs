/*
 * Serializes the game's data types into built content at build time, pairing each writer with the
 * reader nested in its type. The generic base names the runtime reader from its type argument, so
 * each writer supplies only Write. A derived type writes its base part with WriteRawObject, which
 * runs the base writer without a type tag and so matches ReadRawObject in the readers.
 * TMController, for example, goes through Gear to WorldObject and ends up as one string, its name.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using RolePlayingGameData;

namespace RolePlayingGameProcessors
{
    /// <summary>
    /// Writes one of the game's data types for the reader nested in it. Each writer below writes
    /// exactly what that reader reads, in the same order.
    /// </summary>
    public abstract class RolePlayingGameWriter<T, TReader> : ContentTypeWriter<T>
        where TReader : ContentTypeReader<T>
    {
        /// <summary>
        /// The pipeline stores this name in the built file, and the runtime creates the reader from
        /// it by reflection. The same reader is named for every target platform.
        /// </summary>
        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return typeof(TReader).AssemblyQualifiedName;
        }
    }

    /// <summary>
    /// The attribute is how the pipeline finds this writer for WorldObject values; each writer
    /// below carries it for the same reason.
    /// </summary>
    [ContentTypeWriter]
    public class WorldObjectWriter : RolePlayingGameWriter<WorldObject, WorldObject.WorldObjectReader>
    {
        protected override void Write(ContentWriter output, WorldObject value)
        {
            // Name must not be null, since ContentWriter inherits BinaryWriter.Write(string),
            // which throws on null. The string goes out length-prefixed and comes back through
            // ReadString.
            output.Write(value.Name);
        }
    }

    [ContentTypeWriter]
    public class GearWriter : RolePlayingGameWriter<Gear, Gear.GearReader>
    {
        protected override void Write(ContentWriter output, Gear value)
        {
            // Gear adds no fields, so its data is exactly the WorldObject part. No type tag is
            // written, which is why GearReader uses ReadRawObject<WorldObject> and not ReadObject.
            output.WriteRawObject<WorldObject>(value);
        }
    }

    [ContentTypeWriter]
    public class CharacterWriter : RolePlayingGameWriter<Character, Character.CharacterReader>
    {
        protected override void Write(ContentWriter output, Character value)
        {
            output.WriteRawObject<WorldObject>(value);
        }
    }

    [ContentTypeWriter]
    public class PlayerWriter : RolePlayingGameWriter<Player, Player.PlayerReader>
    {
        protected override void Write(ContentWriter output, Player value)
        {
            // Only the Character part is written. AssetName is not written, so a freshly loaded
            // Player has it null until something sets it.
            output.WriteRawObject<Character>(value);
        }
    }

    [ContentTypeWriter]
    public class QuestNpcWriter : RolePlayingGameWriter<QuestNpc, QuestNpc.QuestNpcReader>
    {
        protected override void Write(ContentWriter output, QuestNpc value)
        {
            // The Character part goes first, then the twenty-nine dialogues in QuestNpcReader's
            // order. Swapping any two lines here swaps their texts in the loaded object unless the
            // reader changes the same way.
            output.WriteRawObject<Character>(value);
            output.Write(value.IntroductionDialogue);
            output.Write(value.TalkToProfessorDialogue);
            output.Write(value.FindWrenchDialogue);
            output.Write(value.TalkToLibrarianDialogue);
            output.Write(value.FindManualDialogue);
            output.Write(value.SaveProfessorDialogue);
            output.Write(value.GoToLibraryDialogue);
            output.Write(value.SaveRussellDialogue);
            output.Write(value.ClueInOrchardDialogue);
            output.Write(value.ProfessorMapDialogue);
            output.Write(value.PickUpMapDialogue);
            output.Write(value.SaveJosephDialogue);
            output.Write(value.FindGoldDialogue);
            output.Write(value.BuyJosephDialogue);
            output.Write(value.JournalClueDialogue);
            output.Write(value.SaveSarahDialogue);
            output.Write(value.SwordClueDialogue);
            output.Write(value.ProfessorSwordDialogue);
            output.Write(value.SaveAustinDialogue);
            output.Write(value.GoToArmoryDialogue);
            output.Write(value.SaveKingdomDialogue);
            output.Write(value.PapyrusClueDialogue);
            output.Write(value.SarahPapyrusDialogue);
            output.Write(value.CarbonDatePapyrusDialogue);
            output.Write(value.SaveEthanDialogue);
            output.Write(value.BringEthanToPresentDialogue);
            output.Write(value.GoToFutureDialogue);
            output.Write(value.FindKeysDialogue);
            output.Write(value.StopVillainDialogue);
        }
    }

    [ContentTypeWriter]
    public class QuestWriter : RolePlayingGameWriter<Quest, Quest.QuestReader>
    {
        protected override void Write(ContentWriter output, Quest value)
        {
            output.WriteRawObject<WorldObject>(value);
            // Unlike the raw calls, WriteObject writes a type tag, so the reader's
            // ReadObject<List<string>> can find the list reader. Stage is not written, so a newly
            // loaded Quest starts InProgress.
            output.WriteObject(value.CompletionMessage);
        }
    }

    [ContentTypeWriter]
    public class MinigameWriter : RolePlayingGameWriter<Minigame, Minigame.MinigameReader>
    {
        protected override void Write(ContentWriter output, Minigame value)
        {
            output.WriteRawObject<WorldObject>(value);
            output.Write(value.WelcomeMessage);
            output.Write(value.ShopkeeperTextureName);
        }
    }

    [ContentTypeWriter]
    public class PaintingWriter : RolePlayingGameWriter<Painting, Painting.PaintingReader>
    {
        protected override void Write(ContentWriter output, Painting value)
        {
            output.WriteRawObject<WorldObject>(value);
            // Only the texture's asset name is written here, not the texture itself.
            output.Write(value.PictureInfo);
            output.Write(value.PictureTextureName);
        }
    }

    [ContentTypeWriter]
    public class TMControllerWriter : RolePlayingGameWriter<TMController, TMController.TMControllerReader>
    {
        protected override void Write(ContentWriter output, TMController value)
        {
            // This writes through GearWriter, which writes through WorldObjectWriter, so a
            // TMController's data is its name alone.
            output.WriteRawObject<Gear>(value);
        }
    }
}
