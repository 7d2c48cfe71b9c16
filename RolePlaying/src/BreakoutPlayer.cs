using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// The breakout paddle at the bottom of the view. Velocity is in pixels per millisecond of
    /// game time.
    /// </summary>
    class BreakoutPlayer
    {
        public Vector2 position;
        public Rectangle rect;
        public Vector2 velocity;
        public Texture2D image;
        public int lives;
        static Vector2 startingPosition = new Vector2(565f, 660f);

        public BreakoutPlayer(Texture2D playerImg)
        {
            image = playerImg;
            position = startingPosition;
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            velocity = Vector2.Zero;
            lives = 3;
        }

        public void ChangeVelocity(float x)
        {
            velocity.X = x;
        }

        /// <summary>
        /// Moves by the velocity, kept inside the view.
        /// </summary>
        public void Update(GameTime gameTime, Rectangle viewportRect)
        {
            position.X += velocity.X * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            position.X = MathHelper.Clamp(position.X, 0, viewportRect.Width - image.Width);
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
        }

        /// <summary>
        /// Loses one life.
        /// </summary>
        public void Die()
        {
            lives--;
        }

        public bool IsAlive()
        {
            return lives > 0;
        }
    }
}
