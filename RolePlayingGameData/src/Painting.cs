/*
 * Describes a painting in the world and reads it from compiled content. The reader reads the base
 * WorldObject data, then the description text and the texture name, and then loads the texture at
 * once through the same content manager.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace RolePlayingGameData
{
    public class Painting : WorldObject
    {
        string pictureInfo;
        string pictureTextureName;
        Texture2D pictureTexture;

        public string PictureInfo
        {
            get { return pictureInfo; }
            set { pictureInfo = value; }
        }
        public string PictureTextureName
        {
            get { return pictureTextureName; }
            set { pictureTextureName = value; }
        }
        /// <summary>
        /// Has no setter, so PaintingReader, which writes the private field, is the only place in
        /// this code that sets it.
        /// </summary>
        [ContentSerializerIgnoreAttribute]
        public Texture2D PictureTexture
        {
            get { return pictureTexture; }
        }
        public class PaintingReader : ContentTypeReader<Painting>
        {
            protected override Painting Read(ContentReader input, Painting existingInstance)
            {
                // Reuses an existing instance when one is passed, or else creates a new one.
                Painting painting = existingInstance;
                if (painting == null)
                {
                    painting = new Painting();
                }

                input.ReadRawObject<WorldObject>(painting);
                painting.PictureInfo = input.ReadString();
                painting.PictureTextureName = input.ReadString();
                // The name is joined to the Paintings folder, so the name Lake loads
                // Textures\Paintings\Lake; an empty or missing name makes this load fail.
                painting.pictureTexture = input.ContentManager.Load<Texture2D>(System.IO.Path.Combine("Textures\\Paintings", painting.PictureTextureName));
                
                return painting;
            }
        }
    }
}
