using Microsoft.Xna.Framework.Content;

namespace RolePlayingGameData
{
    /// <summary>
    /// A piece of equipment; its content holds the world object's fields.
    /// </summary>
    public abstract class Gear : WorldObject
    {
        public class GearReader : ContentTypeReader<Gear>
        {
            protected override Gear Read(ContentReader input, Gear existingInstance)
            {
                Gear gear = existingInstance;
                input.ReadRawObject<WorldObject>(gear);
                return gear;
            }
        }
    }
}
