/*
 * Load minigame, character, quest, painting and gear assets by their backslash content paths
 * through the game's ContentManager. Each test starts a TestGame only to get a working
 * ContentManager and graphics device. The tests check the loaded text fields by exact value or by
 * prefix, and check which textures come with the asset and which must be loaded separately.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using RolePlayingGameData;
using Xunit;

namespace RolePlaying.Tests
{
    /// <summary>
    /// The game's built content, read back through each type's reader.
    /// </summary>
    public class ContentTests
    {
        [Fact]
        public void MinigameLoadsAndItsCloneSharesTheTexture()
        {
            using (TestGame test = new TestGame("Librarian"))
            {
                ContentManager content = test.Game.Content;
                Minigame minigame = content.Load<Minigame>(@"Minigames\Space");
                Assert.Equal("Orbit Defence", minigame.Name);
                Assert.StartsWith("Destroy the fleet", minigame.WelcomeMessage);
                Assert.Equal("SpaceShopkeeper", minigame.ShopkeeperTextureName);
                // Only the shopkeeper texture's name comes from the asset, and the texture itself
                // stays null. The test loads the texture by that name and assigns it before
                // cloning.
                Assert.Null(minigame.ShopkeeperTexture);

                minigame.ShopkeeperTexture = content.Load<Texture2D>(@"Textures\Characters\Portraits\SpaceShopkeeper");
                // Clone must give a new Minigame that shares the same Texture2D object with the
                // original, not a copy, and carries equal name, message and texture name.
                Minigame clone = (Minigame)minigame.Clone();
                Assert.NotSame(minigame, clone);
                Assert.Same(minigame.ShopkeeperTexture, clone.ShopkeeperTexture);
                Assert.Equal(minigame.Name, clone.Name);
                Assert.Equal(minigame.WelcomeMessage, clone.WelcomeMessage);
                Assert.Equal(minigame.ShopkeeperTextureName, clone.ShopkeeperTextureName);
            }
        }

        [Fact]
        public void CharactersAndQuestLoadWithTheirLines()
        {
            using (TestGame test = new TestGame("Librarian"))
            {
                ContentManager content = test.Game.Content;
                QuestNpc professor = content.Load<QuestNpc>(@"Characters\QuestNpcs\Professor");
                Assert.Equal("Professor", professor.Name);
                Assert.StartsWith("Good morning!", professor.IntroductionDialogue);
                Assert.StartsWith("Ah, there you are!", professor.TalkToProfessorDialogue);
                // Dialogue for quests the Professor has no line for reads back as an empty string,
                // not null.
                Assert.Equal("", professor.FindWrenchDialogue);
                Assert.Equal("", professor.StopVillainDialogue);

                QuestNpc librarian = content.Load<QuestNpc>(@"Characters\QuestNpcs\Librarian");
                Assert.Equal("Librarian", librarian.Name);
                Assert.Equal("", librarian.TalkToProfessorDialogue);

                Assert.Equal("Time Traveller", content.Load<Player>(@"Characters\Players\Player").Name);

                Quest quest = content.Load<Quest>(@"Quests\TalkToProfessor");
                Assert.Equal("Talk to the Professor", quest.Name);
                // The quest loads with two completion messages, and index 1 holds the second. A
                // freshly loaded quest starts InProgress.
                Assert.Equal(2, quest.CompletionMessage.Count);
                Assert.StartsWith("The time machine is ready.", quest.CompletionMessage[1]);
                Assert.Equal(Quest.QuestStage.InProgress, quest.Stage);
            }
        }

        [Fact]
        public void PaintingLoadsItsPictureAndTMControllerItsName()
        {
            using (TestGame test = new TestGame("Librarian"))
            {
                ContentManager content = test.Game.Content;
                Painting painting = content.Load<Painting>(@"Paintings\RiverCrossing");
                Assert.Equal("River Crossing", painting.Name);
                Assert.StartsWith("Soldiers cross an icy river", painting.PictureInfo);
                Assert.Equal("RiverCrossing", painting.PictureTextureName);
                // Unlike the minigame's shopkeeper texture, the painting's picture is already
                // loaded, and it measures 200 by 150.
                Assert.Equal(200, painting.PictureTexture.Width);
                Assert.Equal(150, painting.PictureTexture.Height);

                Assert.Equal("Time Machine Controller", content.Load<TMController>(@"Gear\TMController").Name);
            }
        }
    }
}
