using Microsoft.Xna.Framework.Content;

namespace RolePlayingGameData
{
    /// <summary>
    /// A person of the game; the base of the quest characters and the player.
    /// </summary>
    public abstract class Character : WorldObject
    {
        public class CharacterReader : ContentTypeReader<Character>
        {
            protected override Character Read(ContentReader input, Character existingInstance)
            {
                Character character = existingInstance;
                input.ReadRawObject<WorldObject>(character);
                return character;
            }
        }
    }
}
