using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// A tile of the river grid, right of the score line, showing its back until flipped. Tiles
    /// with the same idNumber are a pair.
    /// </summary>
    class TileObject
    {
        public Texture2D tilefront;
        public Texture2D tileback;
        public Vector2 position;
        public int idNumber;
        public bool flipped;
        public bool matched;
        public bool selected;
        static int gridLeft = 400;

        /// <summary>
        /// Placeholder tile that belongs to no pair.
        /// </summary>
        public TileObject()
        {
        }

        public TileObject(Texture2D front, Texture2D back, int x, int y, int idNumber, int width)
        {
            tilefront = front;
            tileback = back;
            position = new Vector2(gridLeft + x * width, y * width);
            this.idNumber = idNumber;
        }
    }
}
