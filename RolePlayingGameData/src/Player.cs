using Microsoft.Xna.Framework.Content;

namespace RolePlayingGameData
{
    /// <summary>
    /// The character the user plays.
    /// </summary>
    public class Player : Character
    {
        string assetName;
        /// <summary>
        /// The content asset this player was loaded from; set by the loader, not read from
        /// content.
        /// </summary>
        [ContentSerializerIgnore]
        public string AssetName
        {
            get { return assetName; }
            set { assetName = value; }
        }

        public class PlayerReader : ContentTypeReader<Player>
        {
            protected override Player Read(ContentReader input, Player existingInstance)
            {
                Player player = existingInstance;
                if (player == null)
                {
                    player = new Player();
                }
                input.ReadRawObject<Character>(player);
                return player;
            }
        }
    }
}
