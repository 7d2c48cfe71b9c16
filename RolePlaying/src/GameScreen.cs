using Microsoft.Xna.Framework;

namespace RolePlaying
{
    /// <summary>
    /// One layer of the screen manager's stack: it loads its content when added, handles input
    /// while it is on top, and draws every frame.
    /// </summary>
    abstract class GameScreen
    {
        bool isPopup = false;
        public bool IsPopup
        {
            get { return isPopup; }
            protected set { isPopup = value; }
        }

        ScreenManager screenManager;
        public ScreenManager ScreenManager
        {
            get { return screenManager; }
            internal set { screenManager = value; }
        }

        public virtual void LoadContent() { }

        public virtual void HandleInput() { }

        public virtual void Draw(GameTime gameTime) { }

        /// <summary>
        /// Removes the screen from the screen manager.
        /// </summary>
        public void ExitScreen()
        {
            ScreenManager.RemoveScreen(this);
        }
    }
}
