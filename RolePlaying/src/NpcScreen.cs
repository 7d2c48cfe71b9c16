/*
 * Sets up a dialogue screen for a character stored in a map entry. It rejects a null entry or a
 * null character before keeping both for subclasses, then titles the screen with the character's
 * name.
 */
using System;
using Microsoft.Xna.Framework;
using RolePlayingGameData;

namespace RolePlaying
{
    /// <summary>
    /// This screen implements an NPC dialog box.
    /// </summary>
    abstract class NpcScreen<T> : DialogueScreen where T : Character
    {
        protected MapEntry<T> mapEntry = null;
        protected Character character = null;

        /// <summary>
        /// Constructor 
        /// </summary>
        public NpcScreen(MapEntry<T> mapEntry)
            : base()
        {
            // Both checks run before any subclass constructor body, so subclasses can use
            // character without testing it again.
            if (mapEntry == null)
            {
                throw new ArgumentNullException("mapEntry");
            }
            this.mapEntry = mapEntry;
            this.character = mapEntry.Content;
            if (this.character == null)
            {
                throw new ArgumentNullException("NpcScreen requires a MapEntry with a character.");
            }

            // Initialize DialogueScreen properties.
            TitleText = character.Name;
        }
    }
}
