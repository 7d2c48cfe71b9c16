using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// The other trebuchet, the player's mirror on the right. It throws to the left at an angle
    /// and power it picks itself.
    /// </summary>
    class CatapultEnemy
    {
        public Vector2 position;
        public Rectangle rect;
        public CannonMissile missile;
        public Texture2D image;
        public bool alive;
        public Vector2 velocity;
        private static Vector2 startingposition = new Vector2(1000, 500);
        private Random random = new Random();

        public CatapultEnemy(Texture2D image, Texture2D missile)
        {
            this.image = image;
            position = startingposition;
            velocity = Vector2.Zero;
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            // A dead boulder until the first throw.
            this.missile = new CannonMissile(missile, startingposition.ToPoint());
            alive = true;
        }

        public bool isAlive()
        {
            return alive;
        }

        public void move(float movement)
        {
            velocity.X = movement;
        }

        /// <summary>
        /// Moves by the velocity, kept inside the view, and flies the boulder in the air.
        /// </summary>
        public void Update(GameTime gameTime, Rectangle viewportRect)
        {
            if (alive)
            {
                position.X += (float)(velocity.X * gameTime.ElapsedGameTime.TotalMilliseconds);
                position.X = MathHelper.Clamp(position.X, 0, viewportRect.Width - image.Width);
                rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            }
            missile.Update(gameTime);
        }

        /// <summary>
        /// Throws one boulder at a time from its left edge, at 40 to 60 degrees and power 60 to
        /// 80, so that some throws reach the player and others fall short or long.
        /// </summary>
        public void fire(Texture2D missileImage)
        {
            if (!missile.isAlive())
            {
                Point missileStartLocation = new Point((int)position.X - missileImage.Width, (int)position.Y - missileImage.Height);
                missile = new CannonMissile(missileImage, missileStartLocation);
                missile.putMissileAt(missileStartLocation, 180 - random.Next(40, 61), random.Next(60, 81));
            }
        }

        public void Die()
        {
            alive = false;
        }

        public bool collideWith(Rectangle missile)
        {
            return rect.Intersects(missile);
        }
    }
}
