using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// The player's ship at the bottom of the view. Velocity is in pixels per millisecond of
    /// game time.
    /// </summary>
    class SpacePlayer
    {
        public Vector2 position;
        public Rectangle rect;
        public Vector2 velocity;
        public Texture2D image;
        public int lives;
        public SpaceMissile missile;
        public bool hasAmmo;
        static Vector2 startingPosition = new Vector2(608f, 640f);

        public SpacePlayer(Texture2D playerImage)
        {
            image = playerImage;
            position = startingPosition;
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            velocity = Vector2.Zero;
            lives = 3;
            missile = new SpaceMissile();
            hasAmmo = true;
        }

        public bool collideWith(Rectangle objectRect)
        {
            return rect.Intersects(objectRect);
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

        public void ChangeVelocity(float x)
        {
            velocity.X = x;
        }

        /// <summary>
        /// Moves the ship, kept inside the view, and its shot.
        /// </summary>
        public void Update(GameTime gameTime, Rectangle viewportRect)
        {
            position.X += velocity.X * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            position.X = MathHelper.Clamp(position.X, 0, viewportRect.Width - image.Width);
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            missile.Update(gameTime);
        }

        /// <summary>
        /// Fires up from the ship's top, one shot at a time.
        /// </summary>
        public void fire(Texture2D missileImage)
        {
            if (hasAmmo && !missile.alive)
            {
                Point shooter = new Point((int)position.X + image.Width / 2, (int)position.Y);
                missile = new SpaceMissile(missileImage, shooter);
                missile.putMissileAt(shooter);
            }
        }
    }
}
