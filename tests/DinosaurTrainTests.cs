/*
 * Test the dinosaur and train minigames by placing a fruit, dinosaur or train piece onto the
 * player and stepping one frame at a time. OpenDinosaur moves every dinosaur and fruit out of
 * reach and swaps in a fresh player, so the tests must fetch "player" only after it returns. The
 * dinosaur tests count eaten fruit up to a win and lost lives down to a loss. The train tests use
 * PickUp to grow the train, check the links and spacing between its pieces, and crash it into an
 * edge while short and while long.
 */
using DinoUtility;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace RolePlaying.Tests
{
    public class DinosaurTrainTests
    {
        /// <summary>
        /// Opens the dinosaur minigame with every dinosaur and fruit put far off to the right.
        /// They start at random spots, so one may have reached the player in the frames that
        /// opened the screen: the player is then given back its start.
        /// </summary>
        static DinosaurMinigameScreen OpenDinosaur(TestGame test)
        {
            DinosaurMinigameScreen screen = test.Open<DinosaurMinigameScreen>();
            foreach (DinoDinosaur dinosaur in TestGame.Get<DinoDinosaur[]>(screen, "enemies"))
            {
                // X = 5000 lies far beyond the 1280 px wide view, so nothing reaches the player
                // during the test.
                dinosaur.putEnemyAt(5000, 0);
            }
            foreach (DinoFruit fruit in TestGame.Get<DinoFruit[]>(screen, "fruits"))
            {
                fruit.putFruitAt(5000, 0);
            }
            // A new DinoPlayer built from the old player's image replaces the old object. Any
            // reference to the player taken before this call is stale.
            TestGame.Set(screen, "player", new DinoPlayer(TestGame.Get<DinoPlayer>(screen, "player").image));
            // Clearing pause lets the following frames run the game, even if a collision during
            // opening had set it.
            TestGame.Set(screen, "pause", false);
            return screen;
        }

        [Fact]
        public void DinosaurIsWonByEatingEnoughFruit()
        {
            using (TestGame test = new TestGame("Dinosaur"))
            {
                DinosaurMinigameScreen screen = OpenDinosaur(test);
                DinoPlayer player = TestGame.Get<DinoPlayer>(screen, "player");
                DinoFruit fruit = TestGame.Get<DinoFruit[]>(screen, "fruits")[0];
                // The same fruit is put on the player ten times. Each frame must eat it, raise the
                // fruit count by one and kill the fruit, so putFruitAt has to bring it back to
                // life. Success must come with the tenth fruit and not before.
                for (int eaten = 1; eaten <= 10; eaten++)
                {
                    Assert.False(screen.success);
                    fruit.putFruitAt((int)player.position.X, (int)player.position.Y);
                    test.Frames(1);
                    Assert.Equal(eaten, player.fruits);
                    Assert.False(fruit.alive);
                }
                Assert.True(screen.success);
                Assert.True(Session.miniGameSuccess);
                Assert.False(TestGame.InSession("Dinosaur"));
            }
        }

        [Fact]
        public void DinosaurPlayerStaysInViewAndLosesWithItsLastLife()
        {
            using (TestGame test = new TestGame("Dinosaur"))
            {
                DinosaurMinigameScreen screen = OpenDinosaur(test);
                DinoPlayer player = TestGame.Get<DinoPlayer>(screen, "player");
                DinoDinosaur dinosaur = TestGame.Get<DinoDinosaur[]>(screen, "enemies")[0];
                // Holding Up for 60 frames pushes the player into the top edge, where Y must stop
                // at exactly 0.
                TestGame.Hold(Keys.Up);
                test.Frames(60);
                TestGame.Hold();
                Assert.Equal(0, player.position.Y);

                for (int lives = 2; lives >= 0; lives--)
                {
                    // The dinosaur is put on the player once per pass, and each frame costs one
                    // life: 3 → 2 → 1 → 0. The last hit loses the game, and the Dinosaur entry
                    // stays in the session.
                    dinosaur.putEnemyAt((int)player.position.X, (int)player.position.Y);
                    test.Frames(1);
                    Assert.Equal(lives, player.lives);
                }
                Assert.True(screen.gameLost());
                Assert.False(screen.success);
                Assert.True(TestGame.InSession("Dinosaur"));
            }
        }

        /// <summary>
        /// Puts the piece waiting on the board under the train's head.
        /// </summary>
        static void PickUp(TestGame test, TrainMinigameScreen screen, TrainPlayer player)
        {
            // After the pickup, onBoard must refer to a new piece, which shows the old one was
            // taken into the train.
            TrainPiece onBoard = TestGame.Get<TrainPiece>(screen, "onBoard");
            onBoard.rect = player.head.rect;
            test.Frames(1);
            Assert.NotSame(onBoard, TestGame.Get<TrainPiece>(screen, "onBoard"));
        }

        [Fact]
        public void TrainGrowsWithEachPieceAndItsPiecesFollowTheHeadTouching()
        {
            using (TestGame test = new TestGame("Train"))
            {
                TrainMinigameScreen screen = test.Open<TrainMinigameScreen>();
                TrainPlayer player = TestGame.Get<TrainPlayer>(screen, "player");
                // The first piece waits at a random spot, which the train may have reached in the
                // frames that opened the screen: the count starts from the length at this point.
                int length = player.length;
                // The head's starting X is recorded so the test can later check the train moves
                // left with no key held.
                float startX = player.head.position.X;
                for (int picked = 1; picked <= 3; picked++)
                {
                    PickUp(test, screen, player);
                    // Each pickup must lengthen the train by exactly one.
                    Assert.Equal(length + picked, player.length);
                }
                // The next piece waits at a random spot: it is moved out of the train's way.
                TestGame.Get<TrainPiece>(screen, "onBoard").rect = Rectangle.Empty;
                test.Frames(20);
                Assert.True(player.head.position.X < startX);

                test.Press(Keys.Up);
                test.Frames(30);
                // Content.Load returns its cached texture for the same path, so Assert.Same shows
                // the head now uses the upward image.
                Assert.Same(test.Game.Content.Load<Texture2D>(@"TrainMinigame\TrainHeadUp"), player.head.getImage());
                int pieces = 1;
                TrainPiece piece = player.head;
                // The walk follows prev links from the head to the tail. Each link must point back
                // through next, and neighbouring pieces must be 32 px apart when rounded to two
                // decimal places.
                for (; piece.prev != null; piece = piece.prev)
                {
                    Assert.Same(piece, piece.prev.next);
                    Assert.Equal(32, Vector2.Distance(piece.position, piece.prev.position), 2);
                    pieces++;
                }
                // The walk counts the head too, so it must reach the length at the start plus the
                // three pieces picked up. The last piece reached must use the body image.
                Assert.Equal(length + 3, pieces);
                Assert.Same(test.Game.Content.Load<Texture2D>(@"TrainMinigame\TrainBody"), piece.getImage());
                Assert.True(player.IsAlive());
            }
        }

        [Fact]
        public void TrainCrashingShortIsLostAndCrashingLongEnoughIsWon()
        {
            using (TestGame test = new TestGame("Train"))
            {
                TrainMinigameScreen screen = test.Open<TrainMinigameScreen>();
                // With the head at X = 2, one frame crashes the short train against the left edge,
                // and the game is lost.
                TestGame.Get<TrainPlayer>(screen, "player").head.position.X = 2;
                test.Frames(1);
                Assert.True(screen.gameLost());
                Assert.False(screen.success);
                test.Press(Keys.Enter);
                test.Press(Keys.Enter);
                // Two Enters close the lost game's screens and leave the MinigameScreen on top, so
                // the minigame can be opened again.
                Assert.IsType<MinigameScreen>(test.Top);

                screen = test.Open<TrainMinigameScreen>();
                TrainPlayer player = TestGame.Get<TrainPlayer>(screen, "player");
                // PickUp adds one piece per call, so the loop stops at a length of exactly 10.
                while (player.length < 10)
                {
                    PickUp(test, screen, player);
                }
                Assert.False(screen.success);
                // Putting the head at Y = 2 crashes it into the top edge. At length 10 the crash
                // counts as a win and takes the Train entry out of the session.
                player.head.position.Y = 2;
                test.Frames(1);
                Assert.False(player.IsAlive());
                Assert.True(screen.success);
                Assert.True(Session.miniGameSuccess);
                Assert.False(TestGame.InSession("Train"));
            }
        }
    }
}
