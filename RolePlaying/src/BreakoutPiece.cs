using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// A piece of the breakout wall, placed by its row and column above the ball's start.
    /// </summary>
    class BreakoutPiece
    {
        public Vector2 position;
        public Rectangle rect;
        public Texture2D image;
        public bool alive;
        static Vector2 wallPosition = new Vector2(60f, 80f);
        static int gap = 10;

        public BreakoutPiece(Texture2D pieceImg, int row, int column)
        {
            image = pieceImg;
            position = new Vector2(wallPosition.X + column * (image.Width + gap),
                wallPosition.Y + row * (image.Height + gap));
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            alive = true;
        }

        public void die()
        {
            alive = false;
        }

        /// <summary>
        /// Pieces stand still; the rectangle follows the position.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
        }
    }
}
