/*
 * Keeps the game's screens in a list whose last element is the top. Before the component's
 * LoadContent runs, added screens wait and load together there; after it, AddScreen loads each one
 * at once.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// Holds the stack of screens: only the top one handles input, and all are drawn, bottom to
    /// top.
    /// </summary>
    class ScreenManager : DrawableGameComponent
    {
        List<GameScreen> screens = new List<GameScreen>();
        bool isInitialized = false;

        SpriteBatch spriteBatch;
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        public ScreenManager(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            isInitialized = true;
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }

        /// <summary>
        /// The top screen may add and remove screens while it handles input.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (screens.Count > 0)
            {
                screens[screens.Count - 1].HandleInput();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                screen.Draw(gameTime);
            }
        }

        public void AddScreen(GameScreen screen)
        {
            // Set before LoadContent so a loading screen can already reach this manager and its
            // SpriteBatch.
            screen.ScreenManager = this;
            if (isInitialized)
            {
                screen.LoadContent();
            }
            // Added only after loading, so no screen is drawn or handed input before its content
            // exists.
            screens.Add(screen);
        }

        public void RemoveScreen(GameScreen screen)
        {
            // A screen not in the list is ignored.
            screens.Remove(screen);
        }

        public GameScreen[] GetScreens()
        {
            // Returns a copy, so callers cannot change the stack. It is empty once every screen
            // has closed.
            return screens.ToArray();
        }
    }
}
