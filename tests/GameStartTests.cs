/*
 * Check that TestGame starts a working game: fonts are loaded, the viewport is 1280 px wide, and a
 * screen added to the ScreenManager is drawn as frames run until ExitScreen removes it.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace RolePlaying.Tests
{
    public class GameStartTests
    {
        /// <summary>
        /// CountingScreen only counts its Draw calls, so the test can see when the screen manager
        /// draws it.
        /// </summary>
        class CountingScreen : GameScreen
        {
            public int draws;

            public override void Draw(GameTime gameTime)
            {
                draws++;
            }
        }

        [Fact]
        public void GameRunsFramesAndDrawsAnAddedScreenUntilItExits()
        {
            using (TestGame test = new TestGame("Librarian"))
            {
                Assert.NotNull(Fonts.HeaderFont);
                Assert.Equal(1280, test.Game.GraphicsDevice.Viewport.Width);
                CountingScreen screen = new CountingScreen();
                test.ScreenManager.AddScreen(screen);
                test.Frames(3);
                // The check asks for at least 2 draws in 3 frames, which allows one of the frames
                // to pass without a draw.
                Assert.True(screen.draws >= 2);

                int draws = screen.draws;
                screen.ExitScreen();
                // One frame after ExitScreen, the screen must be gone from the list and must not
                // have been drawn again.
                test.Frames(1);
                Assert.DoesNotContain(screen, test.Screens);
                Assert.Equal(draws, screen.draws);
            }
        }
    }
}
