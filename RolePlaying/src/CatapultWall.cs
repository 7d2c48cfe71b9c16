using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// The wall between the two trebuchets; boulders that touch it are stopped.
    /// </summary>
    class CatapultWall
    {
        public Vector2 position;
        public Rectangle rect;
        public Texture2D image;

        public CatapultWall(Texture2D wallImage)
        {
            image = wallImage;
        }

        public void putWallAt(Point location)
        {
            position = new Vector2(location.X, location.Y);
            rect = new Rectangle(location.X, location.Y, image.Width, image.Height);
        }
    }
}
