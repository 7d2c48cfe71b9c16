/*
 * Holds the header font that screens draw and measure text with. LoadContent must run before any
 * screen uses it, since HeaderFont is null until then.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// The fonts that all screens share.
    /// </summary>
    static class Fonts
    {
        static SpriteFont headerFont;
        public static SpriteFont HeaderFont
        {
            get { return headerFont; }
        }

        public static void LoadContent(ContentManager contentManager)
        {
            headerFont = contentManager.Load<SpriteFont>(@"Fonts\HeaderFont");
        }
    }
}
