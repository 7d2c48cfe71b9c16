using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// A trebuchet's boulder. Velocity is in pixels per millisecond of game time and gravity in
    /// pixels per millisecond squared; negative Y is up.
    /// </summary>
    class CannonMissile
    {
        public Vector2 position;
        public Rectangle rect;
        public Vector2 velocity;
        public Texture2D image;
        public bool alive;
        /// <summary>
        /// At power 70 and 45 degrees a boulder flies about 760 pixels, across the wall.
        /// </summary>
        static float gravity = 0.00065f;

        /// <summary>
        /// Placeholder boulder with no image. It stays dead, so Update never touches the image.
        /// </summary>
        public CannonMissile()
        {
            alive = false;
        }

        public CannonMissile(Texture2D missileImage, Point start)
        {
            image = missileImage;
            position = new Vector2(start.X, start.Y);
            rect = new Rectangle(start.X, start.Y, image.Width, image.Height);
            alive = false;
        }

        /// <summary>
        /// Launches the boulder from start: angle in degrees from the right (over 90 throws left),
        /// power 0 to 100, each point of power 0.01 pixels per millisecond.
        /// </summary>
        public void putMissileAt(Point start, float angle, float power)
        {
            float speed = power / 100f;
            float radians = MathHelper.ToRadians(angle);
            position = new Vector2(start.X, start.Y);
            velocity = new Vector2(speed * (float)Math.Cos(radians), -speed * (float)Math.Sin(radians));
            rect = new Rectangle(start.X, start.Y, image.Width, image.Height);
            alive = true;
        }

        public bool isAlive()
        {
            return alive;
        }

        public void Die()
        {
            alive = false;
        }

        public void Update(GameTime gameTime)
        {
            if (alive)
            {
                float elapsed = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                velocity.Y += gravity * elapsed;
                position += velocity * elapsed;
                rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            }
        }
    }
}
