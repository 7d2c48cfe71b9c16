/*
 * Moves a space-shooter missile by its velocity times the elapsed milliseconds after putMissileAt
 * or bossPut places it and marks it live. A missile that is not live does not move. The
 * constructor sets its vertical direction: up by default, or down when the shooter constructor
 * sees a shooter above Y = 400. bossPut also sets sideways drift from a slot number, and Update
 * marks the missile dead past the vertical limit for its side.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
 
namespace RolePlaying
{
    /// <summary>
    /// Missile for the space-shooter mini-game. It moves like BreakoutBall, and
    /// negative Y is up.
    /// </summary>
    class SpaceMissile
    {
        public Vector2 position;
        public Rectangle rect;
        public Vector2 velocity;
        public Texture2D image;
        public bool alive;
        public bool enemyShot;
        int bossPos;
        /// <summary>
        /// Player missiles fly straight up at 0.5 px/ms.
        /// </summary>
        static Vector2 standardVelocity = new Vector2(0f, -0.5f);
        /// <summary>
        /// Only the X value is used, as the size of the sideways drift that bossPut gives a boss
        /// shot.
        /// </summary>
        static Vector2 bossVelocity = new Vector2(0.1f, -0.5f);
        Random random = new Random();
        /// <summary>
        /// Starts dead at the origin until putMissileAt places and activates it.
        /// </summary>
        public SpaceMissile(Texture2D missileImage)
        {
            image = missileImage;
            position = Vector2.Zero;
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            alive = false;
            velocity = standardVelocity;
        }

        /// <summary>
        /// The rectangle starts at the shooter, but position stays at zero and alive stays false,
        /// so putMissileAt or bossPut is still needed. Both of them rebuild the rectangle from the
        /// new position.
        /// </summary>
        public SpaceMissile(Texture2D missileImage, Point shooter)
        {
            image = missileImage;
            position = Vector2.Zero;
            rect = new Rectangle(shooter.X, shooter.Y, image.Width, image.Height);
            alive = false;
            enemyShot = false;
            velocity = standardVelocity;
            // A shooter at Y = 120 counts as an enemy, and the missile moves down at 0.5 px/ms. A
            // shooter at Y = 500 keeps the upward player velocity.
            if (shooter.Y < 400)
            {
                enemyShot = true;
                velocity.Y = -standardVelocity.Y;
            }
        }

        /// <summary>
        /// This missile has no image, so it must not be placed, because putMissileAt and bossPut
        /// read image.Width.
        /// </summary>
        public SpaceMissile()
            {
                alive = false;
            }

        /// <summary>
        /// The velocity is kept as it is, so any sideways drift set by an earlier bossPut call
        /// carries over to the new shot.
        /// </summary>
        public void putMissileAt(Point shooter)
        {
            position = new Vector2(shooter.X, shooter.Y);
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            alive = true;
        }

        public void bossPut(Point shooter, int pos)
        {
            // Slot 0 drifts left at 0.1 px/ms, slot 1 goes straight, and slot 2 drifts right. Any
            // other value goes straight. Vertical speed is left as the constructor set it.
            switch (pos)
            {
                case 0:
                    velocity.X = -bossVelocity.X;
                    break;
                case 1:
                    velocity.X = 0;
                    break;
                case 2:
                    velocity.X = bossVelocity.X;
                    break;
                default:
                    velocity.X = 0;
                    break;

            }
            position = new Vector2(shooter.X, shooter.Y);
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            alive = true;
        }

        public void Update(GameTime gameTime)
        {
            if (alive)
            {
                position.X += velocity.X * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                position.Y += velocity.Y * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
                // The limits match BreakoutBall: player shots die above Y = -100 and enemy shots
                // below Y = 1000.
                if (!enemyShot)
                {
                    if (position.Y < -100)
                    {
                        alive = false;
                    }
                }
                else
                {
                    if (position.Y > 1000)
                    {
                        alive = false;
                    }
                }
            }
        }
    } 
}
