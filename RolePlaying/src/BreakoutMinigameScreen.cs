/*
 * Runs a Breakout-style popup minigame with a paddle, one ball and a 9-by-3 grid of pieces, doing
 * all movement, collision and win or loss checks inside Draw. LoadContent builds the grid, paddle
 * and ball. HandleInput steers the paddle or exits on Ok. Each Draw advances the ball and paddle
 * unless paused, then resolves hits against pieces, paddle, side walls, floor and ceiling.
 * Clearing every piece sets the shared Session.miniGameSuccess flag and removes the minigame entry
 * from the session, while losing only pauses with a message; exiting hands control back to the
 * calling MinigameScreen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using RolePlayingGameData;

namespace RolePlaying
{
    class BreakoutMinigameScreen : GameScreen
    {

        #region Constructors 
        /// <summary>
        /// Clears the shared success flag so this attempt starts as not passed. numLeft starts at
        /// the full grid size, 9 × 3 = 27.
        /// </summary>
        public BreakoutMinigameScreen(MinigameScreen prevScreen, MapEntry<Minigame> minigameEntry)
        {
            IsPopup = true;

            Session.miniGameSuccess = false;

            PrevScreen = prevScreen;
            success = false;
            relatedToArtifact = false;

            numLeft = maxPiecesPerRow * pieceRows;
            this.minigameEntry = minigameEntry;
        }

        #endregion Constructors

        #region Properties
        GamePadState previousGamePadState = GamePad.GetState(PlayerIndex.One);
        KeyboardState previousKeyboardState = Keyboard.GetState();

        public bool success { get; set; }
        public MinigameScreen PrevScreen { get; set; }
        Texture2D backgroundTexture;
        Texture2D ballImg;
        Texture2D pieceImg;
        Texture2D playerImg;
        Rectangle viewportRect;
        SpriteBatch spriteBatch;
        Random random = new Random();
        /// <summary>
        /// Text positions are fractions of the viewport, scaled at draw time; on a 1280 × 720
        /// viewport livesDrawPoint lands at (64, 36) and winDrawPoint at (256, 108).
        /// </summary>
        Vector2 livesDrawPoint = new Vector2(0.05f, 0.05f);
        Vector2 winDrawPoint = new Vector2(0.2f, 0.15f);

        bool relatedToArtifact;

        bool pause = false;
        public int numLeft;

        /// <summary>
        /// Entry passed to Session.RemoveMinigames once the grid is cleared.
        /// </summary>
        MapEntry<Minigame> minigameEntry;

        int lives;

        /// <summary>
        /// Pieces are stored row by row, with row i and column j at index i × maxPiecesPerRow + j.
        /// </summary>
        BreakoutPiece[] pieces;
        BreakoutPlayer player;
        BreakoutBall ball;

        #endregion
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            spriteBatch = ScreenManager.SpriteBatch;
            viewportRect = new Rectangle(0, 0,
                viewport.Width, viewport.Height);
            backgroundTexture = content.Load<Texture2D>(@"BreakoutMinigame\carbonbg");


            pieceImg = content.Load<Texture2D>(@"BreakoutMinigame\piece");
            pieces = new BreakoutPiece[maxPiecesPerRow * pieceRows];
            for (int i = 0; i < pieceRows; i++)
            {
                for (int j = 0; j < maxPiecesPerRow; j++)
                {
                    // With 9 pieces per row, row 1 column 2 goes to index 1 × 9 + 2 = 11.
                    pieces[i * maxPiecesPerRow + j] = new BreakoutPiece(pieceImg, i, j);
                }
            }


            ballImg = content.Load<Texture2D>(@"BreakoutMinigame\ball");
            playerImg = content.Load<Texture2D>(@"BreakoutMinigame\player");


            player = new BreakoutPlayer(playerImg);
            ball = new BreakoutBall(ballImg);



            base.LoadContent();
        }


        /// <summary>
        /// Draw is also the game step: each frame advances positions and then resolves pieces,
        /// paddle, side walls, floor and ceiling in that order, before the loss and win checks.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.Draw(backgroundTexture, viewportRect, Color.White);
            // Lives are read before any floor hit below, so the drawn count is the one from the
            // start of this frame.
            lives = player.lives;
            spriteBatch.Draw(player.image, player.position, Color.White);
            spriteBatch.Draw(ball.image, ball.position, Color.White);
            // While paused the ball and paddle stop moving, but the collision checks below still
            // run on their last positions.
            if (!pause)
            {
                ball.Update(gameTime);
                player.Update(gameTime, viewportRect);
            }
            foreach (BreakoutPiece piece in pieces)
            {
                if (piece.alive)
                {
                    // A piece hit this frame is still drawn once more, because alive was tested
                    // before die.
                    if (ball.CollideWith(piece.rect))
                    {
                        piece.die();
                        // A contact within 10 px of the piece's top or bottom edge counts as a top
                        // or bottom hit and is passed as PIECE; anything else is a side hit passed
                        // as WALL. For a piece at Y 100 with height 20, a 10 px ball at Y 85 has
                        // its bottom at 95 < 110, so it takes the PIECE case.
                        if ((ball.position.Y + ball.image.Height < piece.position.Y + 10) ||
                            (ball.position.Y > piece.position.Y + piece.image.Height - 10))
                            ball.HitObject(PIECE);
                        else
                            ball.HitObject(WALL);

                    }
                    spriteBatch.Draw(piece.image, piece.position, Color.White);
                    piece.Update(gameTime);
                }
            }

            // Only a falling ball is returned, so a ball still inside the paddle is not hit again.
            if (ball.CollideWith(player.rect) && ball.velocity.Y > 0)
            {
                // Only a ball whose centre lies over the paddle gets an angled return. An overlap
                // at the paddle's ends bounces like a wall while the ball still heads into it.
                if (ball.position.X + ball.image.Width / 2 > player.position.X &&
                    ball.position.X < player.position.X + player.image.Width)
                {
                    // Offset of the ball's centre from the paddle's centre, as a fraction of
                    // paddle width. With a 100 px paddle at X 200 and a 10 px ball at X 270, the
                    // centres are 275 and 250, giving 25 / 100 = 0.25; negative values mean the
                    // left half.
                    float hitAmount = ball.position.X + ball.image.Width / 2 -
                        (player.position.X + player.image.Width / 2);
                    hitAmount /= player.image.Width;
                    ball.HitPlayer(hitAmount);
                }
                else if (ball.velocity.X > 0)
                {
                    ball.HitObject(WALL);
                }
            }
            // Side walls sit 5 px in from the screen edges. A ball still in the margin after its
            // bounce is already leaving, so it is not turned back.
            if ((ball.position.X < 5 && ball.velocity.X < 0) ||
                (ball.position.X > viewportRect.Width - ball.image.Width - 5 && ball.velocity.X > 0))
                ball.HitObject(WALL);
            // Touching the bottom margin costs the paddle a life and replaces the ball with a
            // fresh one from its constructor.
            if (ball.position.Y > viewportRect.Height - ball.image.Height - 5)
            {
                player.Die();
                ball = new BreakoutBall(ballImg);
            }
            // Only a rising ball bounces off the ceiling, so a ball that has already turned
            // downward is not sent back.
            if (ball.position.Y < 10 && ball.velocity.Y < 0)
                ball.HitObject(CEILING);
            spriteBatch.DrawString(Fonts.HeaderFont, "Lives: " + lives.ToString(), new Vector2(livesDrawPoint.X * viewportRect.Width, livesDrawPoint.Y * viewportRect.Height), Color.Yellow);

            // Loss is checked before win, so in a frame where both hold, the win message is drawn
            // last and success ends true.
            if (gameLost())
            {
                spriteBatch.DrawString(Fonts.HeaderFont, "You lost! Press RETURN to exit and try again later.", new Vector2(winDrawPoint.X * viewportRect.Width, winDrawPoint.Y * viewportRect.Height), Color.Yellow);
                success = false;
                pause = true;
            }
            if (gameWon())
            {
                spriteBatch.DrawString(Fonts.HeaderFont, "You've radiocarbon dated the papyrus! Press RETURN to exit.", new Vector2(winDrawPoint.X * viewportRect.Width, winDrawPoint.Y * viewportRect.Height), Color.Yellow);
                success = true;
                Session.miniGameSuccess = true;
                pause = true;
            }

            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Ok exits at any time, even mid-game. Left takes priority when both directions are held,
        /// and releasing both stops the paddle.
        /// </summary>
        public override void HandleInput()
        {
            if (InputManager.IsActionTriggered(InputManager.Action.Ok))
            {
                exitGame();
            }
            else
            {


                if (InputManager.IsActionPressed(InputManager.Action.MoveCharacterLeft))
                {
                    player.ChangeVelocity(-.8f);
                }
                else if (InputManager.IsActionPressed(InputManager.Action.MoveCharacterRight))
                {
                    player.ChangeVelocity(.8f);
                }
                else player.ChangeVelocity(0);

                base.HandleInput();

            }
        }

        /// <summary>
        /// Marks the minigame as passed, both in the session flag and on this screen, without
        /// looking at the grid.
        /// </summary>
        public void UpdateOutsideData()
        {
            Session.miniGameSuccess = true;
            success = true;
        }

        public bool RelatedToArtifact()
        {
            return relatedToArtifact;
        }

        /// <summary>
        /// Won once no piece is alive. Draw calls this every frame, so after a win the entry is
        /// passed to Session.RemoveMinigames on each later frame too.
        /// </summary>
        public bool gameWon()
        {
            bool wonGame = true;

            foreach (BreakoutPiece piece in pieces)
            {
                if (piece.alive)
                {
                    wonGame = false;
                    break;
                }
            }

            if (wonGame)
                Session.RemoveMinigames(minigameEntry);

            return wonGame;
        }

        /// <summary>
        /// Depends only on the paddle's own IsAlive state.
        /// </summary>
        public bool gameLost()
        {
            return !player.IsAlive();
        }

        /// <summary>
        /// Closes this popup first, then tells the calling screen that the minigame has ended.
        /// </summary>
        public void exitGame()
        {
            ExitScreen();
            PrevScreen.miniGameEnded();
        }
        /// <summary>
        /// Grid size of 9 pieces per row and 3 rows, used for the piece array and for numLeft.
        /// </summary>
        static int maxPiecesPerRow = 9;
        static int pieceRows = 3;
        /// <summary>
        /// Hit codes passed to BreakoutBall.HitObject to say what the ball struck.
        /// </summary>
        static int CEILING = 1;
        static int WALL = 2;
        static int PIECE = 3; 

    }
}
