using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// A ship of the alien fleet, placed by its row and column. Velocity is in pixels per
    /// millisecond of game time.
    /// </summary>
    class SpaceEnemy
    {
        public Vector2 position;
        public Rectangle rect;
        public Vector2 velocity;
        public Vector2 standardVelocity = new Vector2(0.1f, 0.01f);
        public Texture2D image;
        public bool alive;
        public SpaceMissile missile;
        int row;
        int column;
        static Vector2 fleetPosition = new Vector2(100f, 60f);
        static Vector2 spacing = new Vector2(120f, 60f);

        public SpaceEnemy(Texture2D enemyImage, int row, int column)
        {
            image = enemyImage;
            this.row = row;
            this.column = column;
            missile = new SpaceMissile();
            alive = false;
        }

        /// <summary>
        /// Places the ship at its place in the fleet, alive and moving right.
        /// </summary>
        public void putEnemy()
        {
            position = fleetPosition + new Vector2(column * spacing.X, row * spacing.Y);
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            velocity = standardVelocity;
            alive = true;
        }

        public bool collideWith(Rectangle objectRect)
        {
            return rect.Intersects(objectRect);
        }

        public void die()
        {
            alive = false;
        }

        /// <summary>
        /// Moves the ship and its shot; a shot still flies after its ship is destroyed.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            position += velocity * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            missile.Update(gameTime);
        }

        /// <summary>
        /// Fires down from the ship's bottom, one shot at a time.
        /// </summary>
        public void fire(Texture2D missileImage)
        {
            if (!missile.alive)
            {
                Point shooter = new Point((int)position.X + image.Width / 2, (int)position.Y + image.Height);
                missile = new SpaceMissile(missileImage, shooter);
                missile.putMissileAt(shooter);
            }
        }
    }
}
