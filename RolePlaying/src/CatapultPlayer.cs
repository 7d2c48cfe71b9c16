/*
 * Holds a player-controlled launcher that slides horizontally within a fixed range, keeps an
 * aiming angle and power within bounds, and owns one missile at a time. Update moves the player by
 * velocity times elapsed milliseconds and hands ammo back once the current missile is no longer
 * alive. Fire spends that ammo by creating a new missile at the launcher.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    class CatapultPlayer
    {
        public Vector2 position;
        public Rectangle rect;
        public CannonMissile missile;
        public Texture2D image;
        public bool alive;
        public bool hasAmmo;
        public float angle;
        public float power;
        public Vector2 velocity;
        /// <summary>
        /// Static, so every instance starts from the same point.
        /// </summary>
        private static Vector2 startingposition = new Vector2(200, 500);
        private Random random = new Random();

        public CatapultPlayer(Texture2D playerImage)
        {
            image = playerImage;
            position = startingposition;
            velocity = Vector2.Zero;

            rect = new Rectangle((int)startingposition.X, (int)startingposition.Y, image.Width, image.Height);
            missile = new CannonMissile();
            angle = 0f;
            power = 0f;
            alive = true;
            hasAmmo = true;
            
        }

        public CatapultPlayer()
        {
        }

        public bool isAlive()
        {
            return alive;
        }

        public void move( float movement)
        {
            // Treated as pixels per millisecond: at 0.2 and a 16 ms frame, Update moves the player
            // 3.2 pixels.
            velocity.X = movement;
        }

        public void putPlayerAt(float newx, float newy)
        {
            position = new Vector2(newx, newy);
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
        }

        //크기 안넘어가게 처리하기. 
        public void ChangeAngle(float angle_)
        {           
            // Clamped to 0 through 90, so 85 plus 10 gives 90.
            angle = Math.Max(0, angle + angle_); //이하로는 안 내려간다.
            angle = Math.Min(90, angle); //이상으로는 안 넘어간다.
        }

        //크기 안넘어가게 하기
        public void ChangePower(float power_)
        {         
            // Clamped to 0 through 100, so 5 minus 10 gives 0.
            power = Math.Max(0, power + power_); //이하로 안내려간다.
            power = Math.Min(100, power); //이상으로 안넘어간다.
        }

        public void Update(GameTime gameTime, Rectangle viewportRect)
        {
            if (alive)
            {
                //좌우이동 계산
                position.X += (float)(velocity.X * gameTime.ElapsedGameTime.TotalMilliseconds);
                // Only X changes here, and it is held between 0 and 300, so Y keeps whatever
                // putPlayerAt or the constructor set.
                position.X = MathHelper.Clamp(position.X, 0, 300);
                rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);

            }

            else
            {
                hasAmmo = false;
            }

            // Ammo returns only while the player lives and the missile is dead; in every other
            // case, including a dead player, the missile keeps updating.
            if (!missile.alive && alive)
            {
                hasAmmo = true;
            }

            else
            {
                missile.Update(gameTime);
            }
        }

        public void fire(Texture2D missileImage)
        {
            if(hasAmmo)
            {
                // The missile spawns at the player's right edge, one missile height above its top.
                Point missileStartLocation = new Point((int)position.X + image.Width, (int)position.Y - missileImage.Height);
                missile = new CannonMissile(missileImage, missileStartLocation);

                missile.putMissileAt(missileStartLocation, angle, power);
                // Stays false until Update sees this missile dead.
                hasAmmo = false;
            }            
        }

        public void Die()
        {
            alive = false;
        }

        public bool collideWith (Rectangle missile)
        {
            return rect.Intersects(missile);
        }
    }
}
