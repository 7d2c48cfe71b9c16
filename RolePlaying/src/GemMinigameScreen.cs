using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RolePlayingGameData;

namespace RolePlaying
{
    class GemMinigameScreen : GameScreen
    {
        Texture2D backgroundTexture;
        Texture2D selected, chosen;
        Texture2D[] gemTextures;
        Rectangle viewportRect;
        SpriteBatch spriteBatch;
        private bool relatedToArtifact;
        private GemTile[,] board;
        private int GEMTYPES = 8;
        private int score;
        int selectedtilex = 0;
        int selectedtiley = 0;
        int chosentilex = -1;
        int chosentiley = -1;
        private int DROPTIME = 250;
        private System.Timers.Timer timer;
        private DateTime pauseEnd;
        private int GOALSCORE = 100;
        int scoreround;
        List<GemTile> matchtiles = new List<GemTile>();
        static int xtiles = 8;
        static int ytiles = 8;
        public System.Random random = new System.Random();
        private GamePadState previousGamePadState = GamePad.GetState(PlayerIndex.One);
        private KeyboardState previousKeyboardState = Keyboard.GetState();

        private Vector2 scoreDrawPoint = new Vector2(0.05f, 0.05f);
        private Vector2 goalscoreDrawPoint = new Vector2(0.05f, 0.15f);
        private Vector2 winDrawPoint = new Vector2(0.2f, 0.15f);

        private RolePlayingGameData.MapEntry<RolePlayingGameData.Minigame> minigameEntry;


        private bool successField;
        public bool success
        {
            get { return successField; }
            set { successField = value; }
        }
        MinigameScreen prevScreen;
        public MinigameScreen PrevScreen
        {
	        get { return prevScreen; }
	        set { prevScreen = value; }
        }



        public GemMinigameScreen(MinigameScreen prevScreen, RolePlayingGameData.MapEntry<RolePlayingGameData.Minigame> minigameEntry)
        {
            IsPopup = true;
            // Clears the shared result so an earlier minigame's outcome is not carried into this
            // one.
            RolePlaying.Session.miniGameSuccess = false;
            PrevScreen = prevScreen;
            success = false;
            relatedToArtifact = false;
            this.minigameEntry = minigameEntry;
            board = new GemTile[xtiles, ytiles];
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            Viewport viewport = this.ScreenManager.GraphicsDevice.Viewport;
            spriteBatch = ScreenManager.SpriteBatch;

            // load the background image
            backgroundTexture = content.Load<Texture2D>(@"GemMinigame\\gembg");
            selected = content.Load<Texture2D>(@"GemMinigame\\selected");
            chosen = content.Load<Texture2D>(@"GemMinigame\\chosen");

            gemTextures = new Texture2D[GEMTYPES];
            // load the gems
            for (int i = 0; i < GEMTYPES; i++) {
                gemTextures[i] = content.Load<Texture2D>(@"GemMinigame\\gem" + i);
            }

            // create tiles
            int tilewidth = viewport.Height / ytiles;
            for (int x = 0; x < xtiles; x++) {
                for (int y = 0; y < ytiles; y++) {
                    board[x, y] = new GemTile(x, y, tilewidth, random);
                }
            }
            // Removes any matches in the random start board before play. The score is held at zero
            // until the pause ends, so points from this setup pass are not credited to the player.
            CheckForSet(true);
            // gives you a pause to see the init board, which is drawn while HandleInput waits it out
            pauseEnd = DateTime.Now.AddMilliseconds(3500);
            score = 0;

            // fit background to window size
            viewportRect = new Rectangle(0, 0, viewport.Width, viewport.Height);

            base.LoadContent();
        }

        /// <summary>
        /// Draws the background screen without the transition pop-up.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // The drop timer's thread changes the board and score, so Draw reads them under the
            // board's lock.
            lock (board) {
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

                // Draw the background first so everything else is drawn in front of it
                spriteBatch.Draw(backgroundTexture, viewportRect, Color.White);

                // draw gems second so they are on top
                GemTile t;
                for (int x = 0; x < xtiles; x++) {
                    for (int y = 0; y < ytiles; y++) {
                        t = board[x, y];
                        // The cursor highlight wins when the cursor sits on the chosen tile.
                        if (t.selected) {
                            spriteBatch.Draw(gemTextures[t.gemtype], t.position, Color.White);
                            spriteBatch.Draw(selected, t.position, Color.White);
                        } else if (t.chosen) {
                            spriteBatch.Draw(gemTextures[t.gemtype], t.position, Color.White);
                            spriteBatch.Draw(chosen, t.position, Color.White);
                        } else {
                            spriteBatch.Draw(gemTextures[t.gemtype], t.position, Color.White);
                        }
                    }
                }

                spriteBatch.DrawString(Fonts.HeaderFont, "Score: " + score, new Vector2(scoreDrawPoint.X * viewportRect.Width, scoreDrawPoint.Y * viewportRect.Height), Color.Yellow);
                spriteBatch.DrawString(Fonts.HeaderFont, "Goal: " + GOALSCORE, new Vector2(goalscoreDrawPoint.X * viewportRect.Width, goalscoreDrawPoint.Y * viewportRect.Height), Color.Yellow);

                if (gameWon()) {
                    spriteBatch.DrawString(Fonts.HeaderFont, "You won! Press RETURN to exit", new Vector2(winDrawPoint.X * viewportRect.Width, winDrawPoint.Y * viewportRect.Height), Color.White);
                    success = true;
                }

                spriteBatch.End();
            }

            base.Draw(gameTime);
        }

        public override void HandleInput()
        {
            // Swaps change the board that the drop timer's thread also changes.
            lock (board) {
                // Keys do nothing while the start board is shown; its drops score nothing.
                if (DateTime.Now < pauseEnd) {
                    score = 0;
                    return;
                }

                // allow user to exit with RETURN or the back button at the end of a successful game
                if (InputManager.IsActionTriggered(InputManager.Action.Ok)) {
                    if (gameWon()) exitGame();
                } else {
                    // The highlight is cleared before the cursor moves and set again at the new
                    // position, so only one tile is ever marked selected.
                    board[selectedtilex, selectedtiley].selected = false;

                    if (InputManager.IsActionTriggered(InputManager.Action.Back)) {
                        exitGame();
                    } else {
                        if (!gameWon()) {
                            if (InputManager.IsActionTriggered(InputManager.Action.MoveCharacterLeft)) {
                                moveCursorLeft();
                            }

                            if (InputManager.IsActionTriggered(InputManager.Action.MoveCharacterRight)) {
                                moveCursorRight();
                            }

                            if (InputManager.IsActionTriggered(InputManager.Action.MoveCharacterUp)) {
                                moveCursorUp();
                            }

                            if (InputManager.IsActionTriggered(InputManager.Action.MoveCharacterDown)) {
                                moveCursorDown();
                            }

                            board[selectedtilex, selectedtiley].selected = true;

                            if (InputManager.IsActionTriggered(InputManager.Action.MiniGameAction)) {
                                ChooseTile();
                            }
                        }
                        base.HandleInput();
                    }
                }
            }
        }

        // if at least 1 point was earned playing a gem game, the player will be rewarded
        public void UpdateOutsideData() {
            if (score >= 1) {
                Session.miniGameSuccess = true;
                success = true;
            }
        }

        public bool RelatedToArtifact() { return relatedToArtifact; }

        public void ChooseTile() {
            // A swap happens only when the chosen tile is orthogonally next to the cursor. With
            // nothing chosen (-1,-1), the row or column equality can never hold. Any other press,
            // including on the chosen tile itself, moves the choice to the cursor.
            if ((selectedtilex == chosentilex && (selectedtiley+1 == chosentiley || selectedtiley-1 == chosentiley)) || 
                (selectedtiley == chosentiley && (selectedtilex+1 == chosentilex || selectedtilex-1 == chosentilex))) {
                Swap();
            } else {
                if (chosentilex != -1) board[chosentilex, chosentiley].chosen = false;
                chosentilex = selectedtilex; chosentiley = selectedtiley;
                board[chosentilex, chosentiley].chosen = true;
            }
        }
        public void moveCursorLeft() {
            // Adding xtiles before the modulo keeps the index non-negative, so moving left from 0
            // wraps to 7.
            selectedtilex = (selectedtilex + xtiles - 1) % xtiles;
        }
        public void moveCursorRight() {
            selectedtilex = (selectedtilex + 1) % xtiles;
        }
        public void moveCursorUp() {
            selectedtiley = (selectedtiley + ytiles - 1) % ytiles;
        }
        public void moveCursorDown() {
            selectedtiley = (selectedtiley + 1) % ytiles;
        }

        // swap gem types
        public void Swap() {
            int temp = board[selectedtilex, selectedtiley].gemtype;
            board[selectedtilex, selectedtiley].gemtype = board[chosentilex, chosentiley].gemtype;
            board[chosentilex, chosentiley].gemtype = temp;
            board[chosentilex, chosentiley].chosen = false;
            chosentilex = -1; chosentiley = -1;
            CheckForSet(true);
        }

        // check RIGHT now
        public void CheckForSet(bool newround) {
            // keep track of the rounds for more points
            if (newround) scoreround = 1;
            else scoreround++;

            // The counters are shared by both scans. The edge check resets currcount at the end of
            // every row, so no run carries into the next line. matchcount is not reset, so
            // vertical matches build on horizontal ones.
            int currcount = 1;  // current count for given gem type
            int matchcount = 0; // matchcount for given round
            // check across
            for (int y = 0; y < ytiles; y++) {
                for (int x = 0; x < xtiles-1; x++) {
                    if (board[x, y].gemtype == board[x+1, y].gemtype) {
                        currcount++;
                    } else { // count doesn't continue
                        if (currcount >= 3) {
                            // A mismatch at x ends the run on x itself. Example: currcount 3 at
                            // x=4 adds tiles 2, 3 and 4.
                            for (int k = x - (currcount - 1); k < x + 1; k++) {
                                matchtiles.Add(board[k, y]);
                            }
                            // Points grow with run length, with earlier matches in the same check,
                            // and with the cascade round. Example: a first run of 3 in round 1
                            // scores (3+0)*1=3. A second run of 4 then scores (4+1)*1=5. A run of
                            // 3 found first in round 2 scores 3*2=6.
                            score += (currcount + matchcount) * scoreround;
                            matchcount++;
                        }
                        // end iteration
                        currcount = 1;
                    }
                    // end of iteration
                    if (x == xtiles-2) {
                        if (currcount >= 3) {
                            for (int k = x - (currcount - 2); k < x + 2; k++) {
                                matchtiles.Add(board[k, y]);
                            }
                            score += (currcount + matchcount) * scoreround;
                            matchcount++;
                        }
                        // end iteration
                        currcount = 1;
                    }
                }
            }
            // check down
            for (int x = 0; x < xtiles; x++) {
                for (int y = 0; y < ytiles-1; y++) {
                    if (board[x, y].gemtype == board[x, y + 1].gemtype)
                        currcount++;
                    else { // count doesn't continue
                        if (currcount >= 3) {
                            for (int k = y - (currcount - 1); k < y + 1; k++) {
                                matchtiles.Add(board[x, k]);
                            }
                            score += (currcount + matchcount) * scoreround;
                            matchcount++;
                        }
                        // end iteration
                        currcount = 1;
                    }
                    // end of iteration
                    if (y == ytiles-2) {
                        if (currcount >= 3) {
                            for (int k = y - (currcount - 2); k < y + 2; k++) {
                                matchtiles.Add(board[x, k]);
                            }
                            score += (currcount + matchcount) * scoreround;
                            matchcount++;
                        }
                        // end iteration
                        currcount = 1;
                    }
                }
            }
            // clear out the tiles if there are gems to remove and shift down
            int count = matchtiles.Count;
            if (count != 0) {
                // Gem type 0 marks an empty cell here; EmptySpace and ShiftDown treat any 0 as a
                // gap to fill. A tile in both a row and a column match is listed twice, and
                // clearing it twice is harmless.
                for (int i = 0; i < count; i++) matchtiles[i].gemtype = 0;

                matchtiles.Clear();
                DropTiles();
            }
        }

        public void DropTiles() {
            // A drop already under way fills every gap, so a second one is not started.
            if (EmptySpace() && timer == null) {
                // AutoReset is false, so each timer fires once; ShiftDown starts the next one
                // itself while gaps remain.
                timer = new System.Timers.Timer(DROPTIME);
                timer.Elapsed += new System.Timers.ElapsedEventHandler(ShiftDown);
                timer.AutoReset = false;
                timer.Start();
            }
        }

        /* shifts down gems into empty spaces */
        public void ShiftDown(object obj, System.Timers.ElapsedEventArgs e) {
            // The game thread draws and swaps on the same board, so a pass holds its lock.
            lock (board) {
                // This pass is the timer's; a gap left below, or a new match, starts the next one.
                timer = null;
                // Each pass walks every column bottom-up, so everything above the lowest gap falls
                // exactly one row. One new random gem then enters at the top. Example: column A,B,0,0
                // (top to bottom) becomes A,B over one gap after a pass.
                for (int x = 0; x < xtiles; x++) {
                    for (int y = ytiles - 2; y >= 0; y--) {
                        if (board[x, y + 1].gemtype == 0) {
                            board[x, y + 1].gemtype = board[x, y].gemtype;
                            board[x, y].gemtype = 0;
                        }
                    }
                    if (board[x, 0].gemtype == 0) board[x, 0].RandomGem();
                }
            
                // Another pass is scheduled every DROPTIME ms until the board is full, which shows as
                // a step-by-step fall. A full board is rechecked with newround false, so cascades
                // score at a higher multiplier.
                if (EmptySpace()) {
                    timer = new System.Timers.Timer(DROPTIME);
                    timer.Elapsed += new System.Timers.ElapsedEventHandler(ShiftDown);
                    timer.AutoReset = false;
                    timer.Start();                
                } else
                    CheckForSet(false);
            }
        }

        // check if any tiles are empty, indicating there was a drop
        public bool EmptySpace() {
            for (int x = 0; x < xtiles; x++) {
                for (int y = 0; y < ytiles; y++) {
                    if (board[x, y].gemtype == 0) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This is not a pure query. Once the goal is reached, each call removes the minigame entry
        /// and records success. Draw calls it every frame.
        /// </summary>
        public bool gameWon() {
            bool won = score >= GOALSCORE;
            if (won) {
                Session.RemoveMinigames(minigameEntry);
                UpdateOutsideData();
            }
            return won;
        }

        public void exitGame() {
            // The screen is removed first, then the previous screen is told the minigame ended.
            ExitScreen();
            PrevScreen.miniGameEnded();
        }
    }
}
