using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RolePlayingGameData;

namespace RolePlaying
{
    //This keeps track of what player a user was using on his last save/load game
    //so that when he loads a game, we can load the right player.
    public class PlayerSaveData
    {
        #region Member Variables

            public string assetName;
            public int characterLevel;
            public int experience;
            public StatisticsValue statisticsModifiers;
            /// <summary>
            /// Initialised here so a freshly built object always has an empty list rather than
            /// null.
            /// </summary>
            public List<string> equipmentAssetNames = new List<string>();

        #endregion

        //Constructor creates player save data object from player's asset name
        #region Constructors

            public PlayerSaveData()
            {                
            }

            /// <summary>
            /// Creates a new player save data object from a player.
            /// </summary>
            /// <param name="player">The player to create the save data from.</param>
            public PlayerSaveData(Player player)
                : this()
            {
                // A null player is rejected before AssetName is read.
                if (player == null)
                {
                    throw new ArgumentNullException("player");
                }

                this.assetName = player.AssetName;
            }

        #endregion
    }
}
