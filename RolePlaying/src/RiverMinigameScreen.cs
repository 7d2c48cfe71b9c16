/*
 * Runs a memory-matching tile game as a popup over a minigame screen. LoadContent fills a 6 by 6
 * grid with 18 numbered pairs in shuffled order. HandleInput moves a wrapping cursor and flips
 * tiles, and FlipTile hands each revealed pair to a one-shot 1.1-second timer that either marks
 * the pair matched and raises the score or turns it face down again. Draw renders the grid and
 * score, and once gridEmpty reports every tile matched it shows the win message, while gameWon
 * drops the minigame entry from the session and records success. Leaving calls ExitScreen and then
 * tells the previous screen the minigame ended.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using RolePlayingGameData;

namespace RolePlaying
{
        class RiverMinigameScreen : GameScreen
        {
            Texture2D backgroundTexture;
            Texture2D selectedTexture;
            Rectangle viewportRect;
            SpriteBatch spriteBatch;
            bool relatedToArtifact;
            GamePadState previousGamePadState = GamePad.GetState(PlayerIndex.One);
            KeyboardState previousKeyboardState = Keyboard.GetState();
            /// <summary>
            /// Cursor column and row into tiles. Both start at the top-left tile and are kept in
            /// 0..5 by the wrapping move methods.
            /// </summary>
            int selectedtilex = 0;
            int selectedtiley = 0;
            /// <summary>
            /// Number of tiles of the current pair that are face up, from 0 to 2. It stays at 2
            /// until a timer callback resets it, which blocks FlipTile during the 1.1-second
            /// reveal.
            /// </summary>
            int numberFlipped = 0;

            TileObject[,] tiles;
            /// <summary>
            /// Holds the two tiles of the pair being compared. FlipTile fills the slots in flip
            /// order, and the timer callbacks read them again later.
            /// </summary>
            TileObject[] flippedTiles;
            static int xtiles = 6;
            static int ytiles = 6;
            /// <summary>
            /// Static, so every instance shares this 36-slot name array and refills it in
            /// LoadContent before shuffling.
            /// </summary>
            static string[] arrayOfNames = new string[xtiles * ytiles];
            MapEntry<Minigame> minigameEntry;
            /// <summary>
            /// Counts matched pairs, not tiles, because the matched-timer callback adds one per
            /// pair; a full board ends at 18.
            /// </summary>
            int score;

            bool successValue;
            public bool success
            {
                get { return successValue; }
                set { successValue = value; }
            }

            Random random = new Random();

            MinigameScreen previousScreen;
            public MinigameScreen PrevScreen
            {
                get { return previousScreen; }
                set { previousScreen = value; }
            }

            // Positions of HUD elements within the viewport
            Vector2 scoreDrawPoint = new Vector2(0.05f, 0.05f);
            Vector2 winDrawPoint = new Vector2(0.2f, .15f);

            public RiverMinigameScreen(MinigameScreen prevScreen, MapEntry<Minigame> minigameEntry)
            {
                IsPopup = true;
                // Clears the session-wide result when the screen is built, so a success is
                // recorded only if this round is won.
                Session.miniGameSuccess = false;

                PrevScreen = prevScreen;

                success = false;
                relatedToArtifact = false;

                this.minigameEntry = minigameEntry;
            }

            /// <summary>
            /// Loads graphics content for the game.
            /// </summary>
            public override void LoadContent()
            {
                ContentManager content = this.ScreenManager.Game.Content;
                Viewport viewport = this.ScreenManager.GraphicsDevice.Viewport;

                this.spriteBatch = ScreenManager.SpriteBatch;
                this.backgroundTexture = content.Load<Texture2D>("RiverMinigame\\1776MiniGameBG");
                this.selectedTexture = content.Load<Texture2D>("RiverMinigame\\selected");
                   
                // The loop runs 18 times and writes each number into both halves. For i = 0, slots
                // 0 and 18 both get "1"; for i = 17, slots 17 and 35 both get "18". This makes
                // every face appear exactly twice.
                for (int i = 0; i < xtiles*ytiles/2; i++)
                {
                    arrayOfNames[i] = (i+1).ToString();
                    arrayOfNames[i+xtiles*ytiles/2] = (i + 1).ToString();
                }
                string[] newArrayOfNames = RandomStringArray.RandomizeStrings(arrayOfNames);

                //Load in textures for tiles
                tiles = new TileObject[xtiles, ytiles];
                // Tile size comes from the viewport height so the six rows fill the screen
                // vertically; a 720-pixel-high viewport gives 120-pixel tiles.
                int texturewidth = viewport.Height / ytiles;
                for (int i = 0; i < xtiles; i++)
                {
                    for (int j = 0; j < ytiles; j++)
                    {
                        // Reads the shuffled array row by row: tile (2, 1) takes index 1 * 6 + 2 =
                        // 8.
                        int index = j * xtiles + i;

                        string tileNameStr = newArrayOfNames[index];

                        // The parsed number becomes the tile's id, which CardsMatch compares, so
                        // two tiles made from the same name always match.
                        int tileNameInt = Int32.Parse(tileNameStr);

                        string fullTileName = "tile" + tileNameStr;

                        tiles[i, j] = new TileObject(content.Load<Texture2D>("RiverMinigame\\"+fullTileName),
                                                         content.Load<Texture2D>("RiverMinigame\\1776MiniGameTileBack"),
                                                         i, j, tileNameInt, texturewidth);
                    }
                }

                // Both slots get placeholder tiles so the array holds objects before the first
                // flip.
                flippedTiles = new TileObject[2];
                flippedTiles[0] = new TileObject();
                flippedTiles[1] = new TileObject();

                this.viewportRect = new Rectangle
                    (0, 0, viewport.Width, viewport.Height);
                
                base.LoadContent();
            }

            /// <summary>
            /// Allows the game to draw your own screen content.
            /// Draw is called when the screen is active and the Update method is active.
            /// </summary>
            /// <param name="gameTime">Time passed since the last call to Draw.</param>
            public override void Draw(GameTime gameTime)
            {
                
                this.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

                // draw the background
                this.spriteBatch.Draw(
                    this.backgroundTexture, this.viewportRect, Color.White);

                //draw the tiles
                foreach (TileObject tile in tiles)
                {
                    // Face-up tiles show their front, and face-down unmatched tiles show their
                    // back. Matched tiles that are no longer flipped draw nothing, leaving the
                    // background visible where pairs were taken.
                    if(tile.flipped)
                    {
                        this.spriteBatch.Draw(tile.tilefront, tile.position,
                                          Color.White);
                    }
                    else if (! tile.matched)
                    {
                        this.spriteBatch.Draw(tile.tileback, tile.position,
                                          Color.White);
                    }

                    // The cursor highlight is drawn over face-down tiles only, so it disappears
                    // while the selected tile is face up.
                    if (tile.selected && (!tile.flipped))
                    {
                        this.spriteBatch.Draw(selectedTexture, tile.position,
                                          Color.White);
                    }

                }
                
                //draw the score
                this.spriteBatch.DrawString
                    (Fonts.HeaderFont, "Tiles matched: " + score.ToString() + "", new Vector2(
                        this.scoreDrawPoint.X * this.viewportRect.Width,
                        this.scoreDrawPoint.Y * this.viewportRect.Height), Color.Yellow);

                // draw the message box if win
                if (gameWon())
                {
                    // gameWon is evaluated on every frame, so after the board is cleared its
                    // session entry removal and success update repeat on each Draw.
                    this.spriteBatch.DrawString(
                        Fonts.HeaderFont,
                        "You made it across! Press RETURN to exit",
                        new Vector2(this.winDrawPoint.X * this.viewportRect.Width, this.winDrawPoint.Y * this.viewportRect.Height), Color.Yellow);

                    //This player wins, yay!
                    success = true;
                
                }

                this.spriteBatch.End();

                base.Draw(gameTime);
            }

            /// <summary>
            /// Lets the game respond to player input using only ScreenManager.InputManager.
            /// </summary>
            public override void HandleInput()
            {
                // Ok only closes the screen after a win. Before that it is consumed and the method
                // returns, so no cursor move or flip happens on that frame.
                if (InputManager.IsActionTriggered(InputManager.Action.Ok))
                {
                    if (gameWon()) exitGame();
                    return;
                }

                // The highlight is cleared on the old tile before the cursor moves and set on the
                // new one afterwards, so at most one tile is marked selected.
                tiles[selectedtilex, selectedtiley].selected = false;

                // Back leaves at any time, won or not; success keeps whatever gameWon last set.
                if (InputManager.IsActionTriggered(InputManager.Action.Back))
                {
                    exitGame();
                    return;
                }
                if (InputManager.IsActionTriggered(InputManager.Action.MoveCharacterLeft))
                {
                    moveCursorLeft();
                }
                if (InputManager.IsActionTriggered(InputManager.Action.MoveCharacterRight))
                {
                    moveCursorRight();
                }
                if (InputManager.IsActionTriggered(InputManager.Action.MoveCharacterUp))
                {
                    moveCursorUp();
                }
                if (InputManager.IsActionTriggered(InputManager.Action.MoveCharacterDown))
                {
                    moveCursorDown();
                }

                
                tiles[selectedtilex, selectedtiley].selected = true;

                // Flipping is checked after the cursor moves, so a move and a flip triggered on
                // the same frame act on the new tile.
                if (InputManager.IsActionTriggered(InputManager.Action.MiniGameAction))
                {
                    if (tileFlippable()) FlipTile();
                }

                base.HandleInput();

            }

            public void UpdateOutsideData()
            {
                // Any matched pair counts as success here. Since gameWon calls this only once the
                // grid is clear, score is 18 at that point.
                if (score >= 1)
                {
                    Session.miniGameSuccess = true;
                    success = true;
                }
            }

            public bool RelatedToArtifact()
            {
                return relatedToArtifact;
            }

            public void FlipTile()
            {
                // Rejects a third flip while a pair is waiting on its timer; numberFlipped only
                // returns to 0 in resetFlippedTiles.
                if (0 > numberFlipped || numberFlipped >= 2) return;
                TileObject tile = tiles[selectedtilex, selectedtiley];
                tile.flipped = true;
                flippedTiles[numberFlipped] = tile;
                numberFlipped++;

                // On the second flip the pair is judged at once, but both tiles stay face up until
                // the chosen timer fires.
                if (numberFlipped == 2)
                {
                    if (CardsMatch())
                    {
                        TakeMatchedCards();
                    }
                    else
                    {
                        FlipCardsBack();
                    }
                } 
            }

            public void TakeMatchedCards()
            {
                // With AutoReset false, Elapsed fires once after 1100 ms, on a thread-pool thread
                // rather than the game loop.
                System.Timers.Timer timerMatched = new System.Timers.Timer(1100);
                timerMatched.Elapsed +=
                    new System.Timers.ElapsedEventHandler(timeElapsedResetMatchedTiles);
                timerMatched.AutoReset = false;
                timerMatched.Start();
            }

            public bool CardsMatch()
            {
                // Equal id numbers mean the two tiles were made from the same name in LoadContent.
                if (flippedTiles[0].idNumber == flippedTiles[1].idNumber) return true;
                else return false;
            }

            public void FlipCardsBack()
            {
                System.Timers.Timer timerFlipped = new System.Timers.Timer(1100);
                timerFlipped.Elapsed +=
                    new System.Timers.ElapsedEventHandler(timeElapsedResetFlippedTiles);
                timerFlipped.AutoReset = false;
                timerFlipped.Start(); 
            }

            private void timeElapsedResetFlippedTiles(object obj, System.Timers.ElapsedEventArgs e)
            {
                resetFlippedTiles();
            }

            private void timeElapsedResetMatchedTiles(object obj, System.Timers.ElapsedEventArgs e)
            {
                // The pair is marked matched before being turned face down, so Draw goes straight
                // from showing the fronts to showing nothing.
                flippedTiles[0].matched = true;
                flippedTiles[1].matched = true;
                resetFlippedTiles();
                // The score rises only after the reveal delay, so the display lags the second flip
                // by 1.1 seconds.
                score++;
            }

            public void resetFlippedTiles()
            {
                // The timer's thread calls this, so the count that lets the player flip again is
                // cleared last, after the pair is turned back.
                flippedTiles[0].flipped = false;
                flippedTiles[1].flipped = false;
                numberFlipped = 0;
            }

            public void moveCursorLeft()
            {
                // Adding xtiles before subtracting keeps the value non-negative: from column 0, (0
                // + 6 - 1) % 6 = 5 wraps to the right edge.
                selectedtilex = (selectedtilex + xtiles - 1) % xtiles;
            }

            public void moveCursorRight()
            {
                selectedtilex = (selectedtilex + 1) % xtiles;
            }

            public void moveCursorUp()
            {
                // The same wrap works upward: row 0 goes to (0 - 1 + 6) % 6 = 5, the bottom row.
                selectedtiley = (selectedtiley - 1 + ytiles) % ytiles;
            }

            public void moveCursorDown()
            {
                selectedtiley = (selectedtiley + 1) % ytiles;
            }

            //This function's in charge of checking the grid to see if there are any unmatched tiles remaining
            public bool gridEmpty()
            {
                // Returns false at the first unmatched tile and true only when all 36 are matched.
                for (int i = 0; i < xtiles; i++)
                {
                    for (int j = 0; j < ytiles; j++)
                    {
                        if (!tiles[i,j].matched)
                        { 
                            return false;
                        }
                    }
                }
                return true;
            }

            public bool gameWon()
            {
                // When the grid is clear, the check also removes the minigame entry from the
                // session and records success.
                bool check = gridEmpty();
                if (check)
                {
                    Session.RemoveMinigames(minigameEntry);
                    UpdateOutsideData();
                }
                return check;
            }

            public bool tileFlippable()
            {
                TileObject tile = tiles[selectedtilex, selectedtiley];
                // Matched tiles are gone and flipped ones are already showing, so only face-down
                // unmatched tiles can be flipped.
                if (tile.matched || tile.flipped) return false;
                else return true;
            }

            //for a bonus
            //this function checks if an entire column is matched 
            // 0 = left side
            public bool sideReachable(int i)
            {
                // Walks every row of column i. i must be 0..5, or the array index throws.
                for (int j = 0; j < ytiles; j++)
                {
                    if (!tiles[i, j].matched)
                    {
                        return false;
                    }
                }
                return true;
            }

            public void exitGame()
            {
                    // Closes this screen first, then lets the previous screen react to the
                    // minigame ending.
                    ExitScreen();
                    PrevScreen.miniGameEnded();
            }
        }
}
