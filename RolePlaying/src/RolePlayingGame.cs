using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RolePlaying
{
    /// <summary>
    /// The game: a 1280 x 720 window whose screens are held by the screen manager.
    /// </summary>
    class RolePlayingGame : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        /// <summary>
        /// Names of the session's entries still to be encountered, in order.
        /// </summary>
        Queue<string> encounterNames;

        public RolePlayingGame(string[] args)
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            encounterNames = new Queue<string>(args);
        }

        protected override void LoadContent()
        {
            Fonts.LoadContent(Content);
            Session.StartNewSession(screenManager);
            // With no names given, every entry of the session is encountered.
            if (encounterNames.Count == 0)
            {
                encounterNames = new Queue<string>(Session.GetContentNames());
            }
        }

        protected override void Update(GameTime gameTime)
        {
            InputManager.Update();
            // The next encounter begins once the last one's screens have all closed.
            if (screenManager.GetScreens().Length == 0)
            {
                EncounterNext();
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Encounters the next name the session holds, reporting the ones it does not; exits
        /// after the last.
        /// </summary>
        void EncounterNext()
        {
            while (encounterNames.Count > 0)
            {
                string contentName = encounterNames.Dequeue();
                if (Session.Encounter(contentName))
                {
                    return;
                }
                Console.WriteLine("The session holds no entry named " + contentName + "; skipped.");
            }
            Exit();
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }

        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            Session.SaveSession();
            base.OnExiting(sender, args);
        }
    }
}
