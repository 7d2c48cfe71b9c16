using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// The train: its head runs on by itself in the direction last given, and each piece follows
    /// the one ahead of it. Speed is in pixels per millisecond of game time.
    /// </summary>
    class TrainPlayer
    {
        public TrainPiece head;
        public int length;
        bool alive;
        Vector2 direction = new Vector2(-1, 0);
        Texture2D body;
        Texture2D bodyUp;
        Texture2D bodyRight;
        Texture2D bodyDown;
        static Vector2 startingPosition = new Vector2(640f, 360f);
        static float speed = 0.15f;
        static int lengthGoal = 10;

        /// <summary>
        /// Starts as a head and two pieces behind it, heading left.
        /// </summary>
        public TrainPlayer(Texture2D head, Texture2D headUp, Texture2D headRight, Texture2D headDown,
            Texture2D body, Texture2D bodyUp, Texture2D bodyRight, Texture2D bodyDown)
        {
            this.head = new TrainPiece(null, null, head, headUp, headRight, headDown, startingPosition);
            this.body = body;
            this.bodyUp = bodyUp;
            this.bodyRight = bodyRight;
            this.bodyDown = bodyDown;
            length = 1;
            alive = true;
            Score();
            Score();
        }

        public void Die()
        {
            alive = false;
        }

        public bool IsAlive()
        {
            return alive;
        }

        /// <summary>
        /// Tests the head against the rectangle.
        /// </summary>
        public bool collideWith(Rectangle objectRect)
        {
            return head.collideWith(objectRect);
        }

        /// <summary>
        /// Adds one piece behind the tail.
        /// </summary>
        public void Score()
        {
            TrainPiece tail = head;
            while (tail.prev != null)
            {
                tail = tail.prev;
            }
            Vector2 position = tail.position - Vector2.Normalize(tail.direction) * body.Width;
            tail.prev = new TrainPiece(tail, null, body, bodyUp, bodyRight, bodyDown, position);
            tail.prev.direction = tail.direction;
            length++;
        }

        public void ChangeVelocity(Vector2 velocity)
        {
            direction = velocity;
        }

        public void Update(GameTime gameTime, Rectangle viewportRect)
        {
            if (alive)
            {
                head.direction = direction;
                head.position += direction * speed * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                head.rect = new Rectangle((int)head.position.X, (int)head.position.Y, head.rect.Width, head.rect.Height);
                for (TrainPiece piece = head.prev; piece != null; piece = piece.prev)
                {
                    piece.Follow();
                }
            }
        }

        public bool longEnough()
        {
            return length >= lengthGoal;
        }
    }
}
