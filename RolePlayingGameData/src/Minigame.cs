/*
 * Describes a shop-style minigame object and reads it from compiled content. The reader fills in
 * the base WorldObject data first, then the welcome message and the shopkeeper texture name. The
 * texture itself is kept apart from serialization, and nothing shown here loads it. Clone builds a
 * new object from the current property values.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlayingGameData
{
    public class Minigame : WorldObject, ICloneable
    {
        #region Fields and Properties

        string welcomeMessage;
        public string WelcomeMessage
        {
            get { return welcomeMessage; }
            set { welcomeMessage = value; }
        }

        Texture2D shopkeeperTexture;
        string shopkeeperTextureName;
        public string ShopkeeperTextureName
        {
            get { return shopkeeperTextureName; }
            set { shopkeeperTextureName = value; }
        }
        /// <summary>
        /// Excluded from content serialization, and MinigameReader never sets it, so it stays null
        /// after Read until some caller assigns it.
        /// </summary>
        [ContentSerializerIgnore]
        public Texture2D ShopkeeperTexture
        {
            get { return shopkeeperTexture; }
            set { shopkeeperTexture = value; }
        }

        #endregion

        /// <summary>
        /// Of the inherited state, only Name is copied, and the clone refers to the same Texture2D
        /// object rather than a new one.
        /// </summary>
        public object Clone()
        {
            return new Minigame
            {
                Name = Name,
                WelcomeMessage = WelcomeMessage,
                ShopkeeperTexture = ShopkeeperTexture,
                ShopkeeperTextureName = ShopkeeperTextureName
            };
        }

        #region File i/o

        public class MinigameReader : ContentTypeReader<Minigame>
        {
            protected override Minigame Read(ContentReader input, Minigame existingInstance)
            {
                Minigame minigame = existingInstance;
                if (minigame == null)
                {
                    minigame = new Minigame();
                }
                // Reads must follow the order the data was written in: the WorldObject fields
                // first, then the two strings in this order.
                input.ReadRawObject<WorldObject>(minigame);
                minigame.WelcomeMessage = input.ReadString();
                minigame.ShopkeeperTextureName = input.ReadString();
                return minigame;
            }
        }
        #endregion

    }
}
