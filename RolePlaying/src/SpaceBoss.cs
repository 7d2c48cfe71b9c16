using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// The General's ship: hidden until the screen puts it in, it comes back at its start after
    /// each hit while it has lives left. Velocity is in pixels per millisecond of game time.
    /// </summary>
    class SpaceBoss
    {
        public Vector2 position;
        public Rectangle rect;
        public Vector2 velocity;
        public Texture2D image;
        public bool alive;
        public int lives;
        public SpaceMissile[] missiles;
        static Vector2 startingPosition = new Vector2(560f, 60f);
        static Vector2 standardVelocity = new Vector2(0.2f, 0f);

        public SpaceBoss(Texture2D bossImage)
        {
            image = bossImage;
            alive = false;
            lives = 3;
            missiles = new SpaceMissile[] { new SpaceMissile(), new SpaceMissile(), new SpaceMissile() };
        }

        public void putEnemy()
        {
            position = startingPosition;
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            velocity = standardVelocity;
            alive = true;
        }

        public bool collideWith(Rectangle objectRect)
        {
            return rect.Intersects(objectRect);
        }

        /// <summary>
        /// Loses one life; the boss is gone only with its last.
        /// </summary>
        public void die()
        {
            lives--;
            alive = false;
            if (lives > 0)
            {
                putEnemy();
            }
        }

        public void Update(GameTime gameTime)
        {
            if (alive)
            {
                position += velocity * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            }
            foreach (SpaceMissile missile in missiles)
            {
                missile.Update(gameTime);
            }
        }

        /// <summary>
        /// Fires three spread shots down from the ship's bottom, once the last three are gone.
        /// </summary>
        public void fire(Texture2D missileImage)
        {
            foreach (SpaceMissile missile in missiles)
            {
                if (missile.alive)
                {
                    return;
                }
            }
            Point shooter = new Point((int)position.X + image.Width / 2, (int)position.Y + image.Height);
            for (int i = 0; i < missiles.Length; i++)
            {
                missiles[i] = new SpaceMissile(missileImage, shooter);
                missiles[i].bossPut(shooter, i);
            }
        }
    }
}
