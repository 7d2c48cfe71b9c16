/*
 * Test how a TestGame built from a list of encounter names runs them one screen at a time, and how
 * the session changes. Unknown names are skipped with their name written to the console, and the
 * game exits after the last encounter. A lost minigame keeps its session entry and leaves the
 * quest InProgress. A won one removes the entry, and the Professor then shows the quest's
 * completion messages. The last test round-trips the player save file through XmlSerializer across
 * two game starts.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Input;
using RolePlayingGameData;
using Xunit;

namespace RolePlaying.Tests
{
    /// <summary>
    /// The session's encounters, one after another, and the saved player.
    /// </summary>
    public class SessionTests
    {
        [Fact]
        public void NamedCharactersSpeakInTurnSkippingUnknownNamesThenTheGameExits()
        {
            // Console output goes to a StringWriter so the test can look for the skipped name. The
            // finally block puts the real output back even when an assertion fails.
            StringWriter console = new StringWriter();
            TextWriter standardOutput = Console.Out;
            Console.SetOut(console);
            try
            {
                // The first name's screen is on top at the start. "Nobody" is no character, so it
                // gets no screen.
                using (TestGame test = new TestGame("Professor", "Nobody", "Librarian", "Professor"))
                {
                    QuestNpcScreen professor = Assert.IsType<QuestNpcScreen>(test.Top);
                    Assert.Equal("Professor", professor.TitleText);
                    Assert.StartsWith("Ah, there you are!", professor.DialogueText);

                    // Enter moves from the Professor to the Librarian, leaving only that screen.
                    // By then the skipped name has been written to the console.
                    test.Press(Keys.Enter);
                    QuestNpcScreen librarian = Assert.IsType<QuestNpcScreen>(Assert.Single(test.Screens));
                    Assert.Equal("Welcome to the library. Please keep your voice down.", librarian.DialogueText);
                    Assert.Contains("Nobody", console.ToString());

                    // Under a quest he has no line for, the Professor introduces himself.
                    Session.Quest.Name = "Find the Professor's Wrench";
                    // Escape moves on to the second Professor encounter. His line is now picked by
                    // the quest name set just above.
                    test.Press(Keys.Escape);
                    professor = Assert.IsType<QuestNpcScreen>(Assert.Single(test.Screens));
                    Assert.Equal("Good morning! I am the Professor, and this is my laboratory.", professor.DialogueText);
                    Assert.False(test.Exited);

                    // Leaving the last encounter with RightShift empties the screen list and exits
                    // the game.
                    test.Press(Keys.RightShift);
                    Assert.Empty(test.Screens);
                    Assert.True(test.Exited);
                }
            }
            finally
            {
                Console.SetOut(standardOutput);
            }
        }

        [Fact]
        public void LostMinigameKeepsItsEntryAndLeavesTheQuestInProgress()
        {
            using (TestGame test = new TestGame("Hangman"))
            {
                // A Hangman entry first shows a MinigameScreen with the minigame's title, and Open
                // puts the hangman screen over it.
                MinigameScreen minigameScreen = Assert.IsType<MinigameScreen>(test.Top);
                Assert.Equal("Roman Scholar", minigameScreen.TitleText);
                test.Open<HangmanMinigameScreen>();

                // Escape quits the hangman as a failure. The answer goes on top, the
                // MinigameScreen stays at the bottom, the Hangman entry stays in the session and
                // the quest stays InProgress.
                test.Press(Keys.Escape);
                AnswerScreen answer = Assert.IsType<AnswerScreen>(test.Top);
                Assert.Equal("You did not succeed at Roman Scholar this time.", answer.DialogueText);
                Assert.Same(minigameScreen, test.Screens[0]);
                Assert.Contains(Session.Minigames, entry => entry.ContentName == "Hangman");
                Assert.Equal(Quest.QuestStage.InProgress, Session.Quest.Stage);

                test.Press(Keys.Enter);
                Assert.Same(minigameScreen, Assert.Single(test.Screens));
            }
        }

        [Fact]
        public void WonMinigameLeavesTheSessionAndTheProfessorCompletesTheQuest()
        {
            using (TestGame test = new TestGame("Hangman", "Professor"))
            {
                HangmanMinigameScreen hangman = test.Open<HangmanMinigameScreen>();
                // Typing each distinct letter of the word once wins the hangman, and LeftShift
                // then leaves it.
                foreach (char letter in TestGame.Get<string>(hangman, "currentWord").ToUpperInvariant().Distinct())
                {
                    test.Press((Keys)letter);
                }
                test.Press(Keys.LeftShift);

                // The win leaves only the answer screen, takes the Hangman entry out of the
                // session and moves the quest to RequirementsMet.
                AnswerScreen answer = Assert.IsType<AnswerScreen>(Assert.Single(test.Screens));
                Assert.Equal("You succeeded at Roman Scholar!", answer.DialogueText);
                Assert.DoesNotContain(Session.Minigames, entry => entry.ContentName == "Hangman");
                Assert.Equal(Quest.QuestStage.RequirementsMet, Session.Quest.Stage);

                // Enter brings on the Professor, whose two completion messages sit as two stacked
                // screens, with message 0 on top. The quest is now at Completion, and a further
                // Enter closes the top screen.
                test.Press(Keys.Enter);
                GameScreen[] screens = test.Screens;
                Assert.Equal(2, screens.Length);
                Assert.Equal(Session.Quest.CompletionMessage[0], ((QuestNpcScreen)screens[1]).DialogueText);
                Assert.Equal(Session.Quest.CompletionMessage[1], ((QuestNpcScreen)screens[0]).DialogueText);
                Assert.Equal(Quest.QuestStage.Completion, Session.Quest.Stage);

                test.Press(Keys.Enter);
                Assert.Same(screens[0], Assert.Single(test.Screens));
            }
        }

        [Fact]
        public void PlayerSavedOnExitIsTheOneLoadedAtTheNextStart()
        {
            string saveFolder = TestGame.NewSaveFolder();
            string saveFile = Path.Combine(saveFolder, "RolePlaying", "PlayerSaveData.xml");
            // With only "Nobody" the game exits at once and saves the player to the folder given.
            // The saved asset name uses backslashes.
            using (TestGame test = new TestGame(new string[] { "Nobody" }, saveFolder))
            {
                Assert.True(test.Exited);
            }
            XmlSerializer serializer = new XmlSerializer(typeof(PlayerSaveData));
            using (FileStream stream = File.OpenRead(saveFile))
            {
                Assert.Equal(@"Characters\Players\Player", ((PlayerSaveData)serializer.Deserialize(stream)).assetName);
            }

            // The save file is rewritten with a forward-slash asset name. At the next start the
            // player must carry that exact name and still load with its name, "Time Traveller".
            PlayerSaveData saveData = new PlayerSaveData();
            saveData.assetName = "Characters/Players/Player";
            using (FileStream stream = File.Create(saveFile))
            {
                serializer.Serialize(stream, saveData);
            }
            using (TestGame test = new TestGame(new string[] { "Librarian" }, saveFolder))
            {
                Assert.Equal("Characters/Players/Player", Session.Player.AssetName);
                Assert.Equal("Time Traveller", Session.Player.Name);
            }
        }
    }
}
