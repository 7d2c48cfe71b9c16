/*
 * Lets the content pipeline load a TMController from compiled data. It adds no fields of its own
 * and reads only what Gear defines.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlayingGameData
{
    public class TMController : Gear
    {
        public class TMControllerReader : ContentTypeReader<TMController>
        {
            protected override TMController Read(ContentReader input, TMController existingInstance)
            {
                TMController tmController = existingInstance;
                if (tmController == null)
                {
                    tmController = new TMController();
                }
                // Reads only the Gear fields, because this type defines no data of its own to read
                // afterwards.
                input.ReadRawObject<Gear>(tmController);
                return tmController;
            }
        }
    }
}
