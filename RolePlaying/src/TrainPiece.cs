using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// One piece of the train, linked to the piece ahead of it (next, toward the head) and the
    /// one behind it (prev, toward the tail). It faces the way it moves; the plain image faces
    /// left.
    /// </summary>
    class TrainPiece
    {
        public TrainPiece next;
        public TrainPiece prev;
        public Vector2 position;
        public Rectangle rect;
        public Vector2 direction = new Vector2(-1, 0);
        Texture2D image;
        Texture2D imageUp;
        Texture2D imageRight;
        Texture2D imageDown;

        public TrainPiece(TrainPiece next, TrainPiece prev, Texture2D image, Texture2D imageUp,
            Texture2D imageRight, Texture2D imageDown, Vector2 position)
        {
            this.next = next;
            this.prev = prev;
            this.image = image;
            this.imageUp = imageUp;
            this.imageRight = imageRight;
            this.imageDown = imageDown;
            this.position = position;
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
        }

        public Texture2D getImage()
        {
            if (System.Math.Abs(direction.X) >= System.Math.Abs(direction.Y))
            {
                return direction.X > 0 ? imageRight : image;
            }
            return direction.Y < 0 ? imageUp : imageDown;
        }

        public bool collideWith(Rectangle objectRect)
        {
            return rect.Intersects(objectRect);
        }

        /// <summary>
        /// Moves toward the piece ahead until it touches it, facing that piece.
        /// </summary>
        public void Follow()
        {
            Vector2 toNext = next.position - position;
            if (toNext.Length() > image.Width)
            {
                direction = toNext;
                position = next.position - Vector2.Normalize(toNext) * image.Width;
                rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            }
        }
    }
}
