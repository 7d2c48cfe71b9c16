using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DinoUtility
{
    /// <summary>
    /// Something that drifts left across the dinosaur minigame's view. Velocity is in pixels per
    /// millisecond of game time; the number given makes each one a little faster.
    /// </summary>
    class DinoDrifter
    {
        public Vector2 position;
        public Rectangle rect;
        public Vector2 velocity;
        public Texture2D image;
        public bool alive;

        public DinoDrifter(Texture2D image, int number, float speed)
        {
            this.image = image;
            velocity = new Vector2(-(speed + 0.02f * number), 0f);
            alive = false;
        }

        /// <summary>
        /// Places it there, alive again.
        /// </summary>
        protected void putAt(int x, int y)
        {
            position = new Vector2(x, y);
            rect = new Rectangle(x, y, image.Width, image.Height);
            alive = true;
        }

        public void Update(GameTime gameTime)
        {
            position += velocity * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
        }
    }

    class DinoDinosaur : DinoDrifter
    {
        public DinoDinosaur(Texture2D image, int number)
            : base(image, number, 0.15f)
        {
        }

        public void putEnemyAt(int x, int y)
        {
            putAt(x, y);
        }
    }

    class DinoFruit : DinoDrifter
    {
        public DinoFruit(Texture2D image, int number)
            : base(image, number, 0.1f)
        {
        }

        public void putFruitAt(int x, int y)
        {
            putAt(x, y);
        }
    }

    /// <summary>
    /// The player on the left of the view, moving up and down.
    /// </summary>
    class DinoPlayer
    {
        public Vector2 position;
        public Rectangle rect;
        public Vector2 velocity;
        public Texture2D image;
        public int lives;
        public int fruits;
        static Vector2 startingPosition = new Vector2(50f, 330f);
        static float speed = 0.4f;
        static int fruitGoal = 10;

        public DinoPlayer(Texture2D image)
        {
            this.image = image;
            position = startingPosition;
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            velocity = Vector2.Zero;
            lives = 3;
            fruits = 0;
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

        /// <summary>
        /// Counts one fruit eaten.
        /// </summary>
        public void Score()
        {
            fruits++;
        }

        /// <summary>
        /// -1 moves up, 1 down and 0 stops.
        /// </summary>
        public void ChangeVelocity(int direction)
        {
            velocity.Y = direction * speed;
        }

        public void Update(GameTime gameTime, Rectangle viewportRect)
        {
            position.Y += velocity.Y * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            position.Y = MathHelper.Clamp(position.Y, 0, viewportRect.Height - image.Height);
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
        }

        public bool enoughFruit()
        {
            return fruits >= fruitGoal;
        }

        public bool IsAlive()
        {
            return lives > 0;
        }
    }
}
