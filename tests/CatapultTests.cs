/*
 * Test the catapult minigame by setting the player's angle and power, pressing Space and letting
 * Fly step frames until the boulder comes down. One throw with known settings hits the enemy
 * trebuchet; a weaker one falls short and hands the turn to the enemy. A third test plays the
 * enemy's throw by hand to check the loss. Each test reads the screen's private player, enemy,
 * myTurn and pause fields through TestGame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace RolePlaying.Tests
{
    public class CatapultTests
    {
        /// <summary>
        /// Runs frames while the boulder flies, until it lands or the game ends.
        /// </summary>
        static void Fly(TestGame test, CatapultMinigameScreen screen, CannonMissile boulder)
        {
            // The 400-frame cap stops a boulder that never lands from running the test forever.
            for (int frame = 0; frame < 400 && boulder.isAlive() && !TestGame.Get<bool>(screen, "pause"); frame++)
            {
                test.Frames(1);
            }
        }

        [Fact]
        public void BoulderThrownAtTheOtherTrebuchetHitsItAndWins()
        {
            using (TestGame test = new TestGame("Catapult"))
            {
                CatapultMinigameScreen screen = test.Open<CatapultMinigameScreen>();
                CatapultPlayer player = TestGame.Get<CatapultPlayer>(screen, "player");
                CatapultEnemy enemy = TestGame.Get<CatapultEnemy>(screen, "enemy");
                // The pair angle 45 and power 69 is expected to land on the enemy. The same angle
                // at power 30 is expected to fall short.
                player.angle = 45;
                player.power = 69;
                test.Press(Keys.Space);
                Fly(test, screen, player.missile);

                Assert.False(enemy.isAlive());
                Assert.True(screen.success);
                Assert.True(Session.miniGameSuccess);
                Assert.False(TestGame.InSession("Catapult"));
            }
        }

        [Fact]
        public void ShortThrowPassesTheTurnToTheEnemyWhoThrowsLeft()
        {
            using (TestGame test = new TestGame("Catapult"))
            {
                CatapultMinigameScreen screen = test.Open<CatapultMinigameScreen>();
                CatapultPlayer player = TestGame.Get<CatapultPlayer>(screen, "player");
                CatapultEnemy enemy = TestGame.Get<CatapultEnemy>(screen, "enemy");
                player.angle = 45;
                player.power = 30;
                test.Press(Keys.Space);
                Fly(test, screen, player.missile);
                Assert.False(player.missile.isAlive());
                Assert.True(enemy.isAlive());
                // After the player's boulder falls, myTurn must be false. One frame later the
                // enemy has a boulder in the air, moving left (negative X) and up (negative Y).
                Assert.False(TestGame.Get<bool>(screen, "myTurn"));

                test.Frames(1);
                Assert.True(enemy.missile.isAlive());
                Assert.True(enemy.missile.velocity.X < 0);
                Assert.True(enemy.missile.velocity.Y < 0);
            }
        }

        [Fact]
        public void PlayerHitByTheEnemysBoulderHasLost()
        {
            using (TestGame test = new TestGame("Catapult"))
            {
                CatapultMinigameScreen screen = test.Open<CatapultMinigameScreen>();
                CatapultPlayer player = TestGame.Get<CatapultPlayer>(screen, "player");
                CatapultEnemy enemy = TestGame.Get<CatapultEnemy>(screen, "enemy");
                // myTurn is cleared by hand so the screen treats the enemy's boulder as the one in
                // flight.
                TestGame.Set(screen, "myTurn", false);
                // The mirror of the throw that hits the enemy.
                enemy.missile.putMissileAt(new Point((int)enemy.position.X - 16, (int)enemy.position.Y - 16), 135, 69);
                // The boulder starts 16 px above and to the left of the enemy's position. Angle
                // 135 is 180 − 45, and the power of 69 is the same as the winning throw.
                Fly(test, screen, enemy.missile);

                Assert.False(player.isAlive());
                Assert.True(screen.gameLost());
                Assert.False(screen.success);
                // After a loss, Enter shows an AnswerScreen, and the Catapult entry stays in the
                // session.
                test.Press(Keys.Enter);
                Assert.IsType<AnswerScreen>(test.Top);
                Assert.True(TestGame.InSession("Catapult"));
            }
        }
    }
}
