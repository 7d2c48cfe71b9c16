/*
 * Drive the Breakout and Space minigames one frame at a time and check how each is won and lost.
 * Each test opens the minigame screen through TestGame, reads its private objects with
 * TestGame.Get, and places the ball, missiles or pieces directly so that the outcome is decided in
 * a known frame. The tests then check screen.success, gameLost and Session.miniGameSuccess, and
 * whether the minigame's entry is still in the session. A win takes the entry out of the session;
 * a loss leaves it there for another try.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace RolePlaying.Tests
{
    public class BreakoutSpaceTests
    {
        [Fact]
        public void BreakoutIsWonWhenTheBallHitsTheLastPiece()
        {
            using (TestGame test = new TestGame("Breakout"))
            {
                BreakoutMinigameScreen screen = test.Open<BreakoutMinigameScreen>();
                BreakoutPiece[] pieces = TestGame.Get<BreakoutPiece[]>(screen, "pieces");
                // The board is expected to hold 27 pieces, and every piece's bottom edge must lie
                // above y = 230.
                Assert.Equal(27, pieces.Length);
                Assert.All(pieces, piece => Assert.True(piece.position.Y + piece.image.Height < 230));
                // Every piece but pieces[0] is killed, so the next hit decides the game. The frame
                // that follows shows the game is not yet won while one piece is left.
                for (int i = 1; i < pieces.Length; i++)
                {
                    pieces[i].die();
                }
                test.Frames(1);
                Assert.False(screen.success);

                BreakoutBall ball = TestGame.Get<BreakoutBall>(screen, "ball");
                // The ball starts 20 px right of the piece's left edge and one pixel below its
                // bottom edge, moving up. For a piece at (100, 50) that is 20 high, the ball goes
                // to (120, 71), so it reaches the piece within the next frame.
                ball.position = pieces[0].position + new Vector2(20, pieces[0].image.Height + 1);
                ball.velocity = new Vector2(0, -0.2f);
                test.Frames(1);
                Assert.False(pieces[0].alive);
                // The hit must turn the ball's vertical velocity from upward to downward.
                Assert.True(ball.velocity.Y > 0);
                Assert.True(screen.success);
                Assert.True(Session.miniGameSuccess);
                Assert.False(TestGame.InSession("Breakout"));

                // After the win, Enter must leave exactly one screen, an AnswerScreen whose text
                // names the minigame's title.
                test.Press(Keys.Enter);
                Assert.Equal("You succeeded at Radiocarbon Lab!", Assert.IsType<AnswerScreen>(Assert.Single(test.Screens)).DialogueText);
            }
        }

        [Fact]
        public void BreakoutPaddleStaysInViewAndEachMissedBallCostsALife()
        {
            using (TestGame test = new TestGame("Breakout"))
            {
                BreakoutMinigameScreen screen = test.Open<BreakoutMinigameScreen>();
                BreakoutPlayer player = TestGame.Get<BreakoutPlayer>(screen, "player");
                // Holding Left for 60 frames drives the paddle into the left edge, where its X
                // must stop at exactly 0. The Hold() call with no keys then releases every key.
                TestGame.Hold(Keys.Left);
                test.Frames(60);
                TestGame.Hold();
                Assert.Equal(0, player.position.X);

                // The loop expects the lives to go 2, 1, 0, so the player starts with three and
                // each missed ball costs exactly one.
                for (int lives = 2; lives >= 0; lives--)
                {
                    // The ball is put at (600, 700), low on the screen, and one frame is enough to
                    // count it as missed.
                    TestGame.Get<BreakoutBall>(screen, "ball").position = new Vector2(600, 700);
                    test.Frames(1);
                    Assert.Equal(lives, player.lives);
                }
                Assert.True(screen.gameLost());
                Assert.False(screen.success);

                // A lost game still shows an AnswerScreen, but the session keeps its Breakout
                // entry and the success flag stays false.
                test.Press(Keys.Enter);
                Assert.IsType<AnswerScreen>(test.Top);
                Assert.False(Session.miniGameSuccess);
                Assert.True(TestGame.InSession("Breakout"));
            }
        }

        [Fact]
        public void SpaceIsWonOnceTheFleetAndEveryLifeOfTheBossAreShotDown()
        {
            using (TestGame test = new TestGame("Space"))
            {
                SpaceMinigameScreen screen = test.Open<SpaceMinigameScreen>();
                SpacePlayer player = TestGame.Get<SpacePlayer>(screen, "player");
                SpaceBoss boss = TestGame.Get<SpaceBoss>(screen, "boss");
                SpaceEnemy[] enemies = TestGame.Get<SpaceEnemy[]>(screen, "enemies");
                Assert.Equal(18, enemies.Length);

                // The first Space launches a missile that moves up. A second Space while that
                // missile is alive must keep the same missile object rather than fire a new one.
                test.Press(Keys.Space);
                SpaceMissile shot = player.missile;
                Assert.True(shot.alive);
                Assert.True(shot.velocity.Y < 0);
                test.Press(Keys.Space);
                Assert.Same(shot, player.missile);

                // The boss must stay dead while any enemy of the fleet is alive. Putting the
                // missile on an enemy's centre destroys that enemy within one frame.
                foreach (SpaceEnemy enemy in enemies)
                {
                    Assert.False(boss.alive);
                    player.missile.putMissileAt(enemy.rect.Center);
                    test.Frames(1);
                    Assert.False(enemy.alive);
                }
                // The boss appears only one frame after the last enemy falls.
                test.Frames(1);
                Assert.True(boss.alive);

                // The boss takes three hits: its lives go 2, 1, 0, and it stays alive until the
                // last one. Success must stay false until then.
                for (int lives = 2; lives >= 0; lives--)
                {
                    Assert.False(screen.success);
                    player.missile.putMissileAt(boss.rect.Center);
                    test.Frames(1);
                    Assert.Equal(lives, boss.lives);
                    Assert.Equal(lives > 0, boss.alive);
                }
                Assert.True(screen.success);
                Assert.True(Session.miniGameSuccess);
                Assert.False(TestGame.InSession("Space"));
            }
        }

        [Fact]
        public void SpaceShipHitOnItsLastLifeLosesTheGame()
        {
            using (TestGame test = new TestGame("Space"))
            {
                SpaceMinigameScreen screen = test.Open<SpaceMinigameScreen>();
                SpacePlayer player = TestGame.Get<SpacePlayer>(screen, "player");
                SpaceEnemy shooter = TestGame.Get<SpaceEnemy[]>(screen, "enemies")[0];
                // Holding Right for 90 frames pushes the ship to the right edge, where X stops at
                // the 1280 px width minus the ship's width.
                TestGame.Hold(Keys.Right);
                test.Frames(90);
                TestGame.Hold();
                Assert.Equal(1280 - player.image.Width, player.position.X);

                // Each pass has the first enemy fire and puts its missile on the ship, so every
                // frame must cost at least one life. The game must not count as lost before the
                // ship's last life is gone.
                while (player.IsAlive())
                {
                    int lives = player.lives;
                    Assert.False(screen.gameLost());
                    shooter.fire(shooter.image);
                    shooter.missile.putMissileAt(player.rect.Center);
                    test.Frames(1);
                    Assert.True(player.lives < lives);
                }
                Assert.True(screen.gameLost());
                Assert.False(screen.success);

                test.Press(Keys.Enter);
                Assert.IsType<AnswerScreen>(test.Top);
                Assert.True(TestGame.InSession("Space"));
            }
        }
    }
}
