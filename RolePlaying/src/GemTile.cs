using System;
using Microsoft.Xna.Framework;

namespace RolePlaying
{
    /// <summary>
    /// A square of the gem board, right of the score lines. Gem type 0 marks an empty cell.
    /// </summary>
    class GemTile
    {
        public Vector2 position;
        public int gemtype;
        public bool selected;
        public bool chosen;
        Random random;
        static int boardLeft = 400;

        public GemTile(int x, int y, int tilewidth, Random random)
        {
            position = new Vector2(boardLeft + x * tilewidth, y * tilewidth);
            this.random = random;
            selected = false;
            chosen = false;
            RandomGem();
        }

        /// <summary>
        /// Gives the tile a random gem, type 1 to 7.
        /// </summary>
        public void RandomGem()
        {
            gemtype = random.Next(1, 8);
        }
    }
}
