using Microsoft.Xna.Framework.Content;

namespace RolePlayingGameData
{
    /// <summary>
    /// A named object of the game's world; its content holds the name before the fields of the
    /// type built on it.
    /// </summary>
    public abstract class WorldObject
    {
        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public class WorldObjectReader : ContentTypeReader<WorldObject>
        {
            /// <summary>
            /// Read only as the base part of another object, so an instance is always passed in.
            /// </summary>
            protected override WorldObject Read(ContentReader input, WorldObject existingInstance)
            {
                WorldObject worldObject = existingInstance;
                worldObject.Name = input.ReadString();
                return worldObject;
            }
        }
    }
}
