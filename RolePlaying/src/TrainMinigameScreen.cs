/*
 * Runs a popup train minigame in the manner of a snake game. A linked chain of train pieces is
 * steered one axis at a time, a single loose piece is placed at random, and the train dies on
 * touching a screen edge or its own body. LoadContent loads the directional images, builds the
 * TrainPlayer and places the first loose piece. Each Draw counts down the turn cooldown, checks
 * walls, pickup and self-collision, draws the chain from the head back along prev links, and
 * advances the train unless paused, while HandleInput accepts a turn only once the cooldown has
 * run out. When the train dies, a long enough train is a win that updates the session and removes
 * the minigame entry; otherwise it is a loss.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using RolePlayingGameData;

namespace RolePlaying
{
    class TrainMinigameScreen : GameScreen
    {

        #region Constructors 
        /// <summary>
        /// Resets Session.miniGameSuccess so this attempt starts as not passed, and keeps the entry
        /// so it can be removed from the session on a win.
        /// </summary>
        public TrainMinigameScreen(MinigameScreen prevScreen, MapEntry<Minigame> minigameEntry)
        {
            IsPopup = true;

            Session.miniGameSuccess = false;

            PrevScreen = prevScreen;
            success = false;
            relatedToArtifact = false;

            this.minigameEntry = minigameEntry;
        }

        #endregion Constructors

        #region Properties
        GamePadState previousGamePadState = GamePad.GetState(PlayerIndex.One);
        KeyboardState previousKeyboardState = Keyboard.GetState();

        public bool success { get; set; }
        public MinigameScreen PrevScreen { get; set; }
        Texture2D backgroundTexture;
        Texture2D trainImgHead;
        Texture2D trainImgHeadUp;
        Texture2D trainImgHeadRight;
        Texture2D trainImgHeadDown;
        Texture2D trainImgBody;
        Texture2D trainImgBodyUp;
        Texture2D trainImgBodyRight;
        Texture2D trainImgBodyDown;
        Texture2D small;
        Rectangle viewportRect;
        SpriteBatch spriteBatch;
        Random random = new Random();
        Vector2 livesDrawPoint = new Vector2(0.05f, 0.05f);
        Vector2 scoreDrawPoint = new Vector2(0.05f, 0.1f);
        Vector2 winDrawPoint = new Vector2(0.2f, 0.15f);
        /// <summary>
        /// Shortest gap, in seconds, between accepted turns.
        /// </summary>
        const float minMoveTime = 0.3f;

        bool relatedToArtifact;

        bool pause = false;

        /// <summary>
        /// Seconds left before the next turn is accepted; the value goes negative once the cooldown
        /// has run out.
        /// </summary>
        float timeToMove;
        
        MapEntry<Minigame> minigameEntry;
        TrainPlayer player;
        /// <summary>
        /// The loose piece waiting to be collected; a new one replaces it each time it is picked
        /// up.
        /// </summary>
        TrainPiece onBoard;
        #endregion
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            spriteBatch = ScreenManager.SpriteBatch;
            viewportRect = new Rectangle(0, 0,
                viewport.Width, viewport.Height);
            backgroundTexture = content.Load<Texture2D>(@"TrainMinigame\trainbg");

            trainImgHead = content.Load<Texture2D>(@"TrainMinigame\TrainHead");
            trainImgHeadUp = content.Load<Texture2D>(@"TrainMinigame\TrainHeadUp");
            trainImgHeadRight = content.Load<Texture2D>(@"TrainMinigame\TrainHeadRight");
            trainImgHeadDown = content.Load<Texture2D>(@"TrainMinigame\TrainHeadDown");
            trainImgBody = content.Load<Texture2D>(@"TrainMinigame\TrainBody");
            trainImgBodyUp = content.Load<Texture2D>(@"TrainMinigame\TrainBodyUp");
            trainImgBodyRight = content.Load<Texture2D>(@"TrainMinigame\TrainBodyRight"); 
            trainImgBodyDown = content.Load<Texture2D>(@"TrainMinigame\TrainBodyDown");
            player = new TrainPlayer(trainImgHead, trainImgHeadUp, trainImgHeadRight, trainImgHeadDown,
                trainImgBody, trainImgBodyUp, trainImgBodyRight, trainImgBodyDown);
            placeOnBoard();
            // The first turn is accepted only after one full cooldown.
            timeToMove = minMoveTime;
        }
        /// <summary>
        /// Picks a random spot kept 20 px from the top and left edges, and two body widths plus 20
        /// px from the right and bottom. With an 800 px wide viewport and a 32 px body, X falls in
        /// 20..716. If the new piece overlaps any train segment, the method calls itself again and
        /// keeps retrying until it finds a free spot.
        /// </summary>
        private void placeOnBoard()
        {
            
            Vector2 spot;
            spot = new Vector2();
            spot.X = Math.Min(viewportRect.Width - 2 * trainImgBody.Width - 20, Math.Max(20, random.Next(viewportRect.Width)));
            spot.Y = Math.Min(viewportRect.Height - 2 * trainImgBody.Height - 20, Math.Max(20, random.Next(viewportRect.Height)));
            onBoard = new TrainPiece(null, null, trainImgBody, trainImgBodyUp, trainImgBodyRight, trainImgBodyDown, spot);

            // Walks from the head back along prev links, so every segment is tested.
            for (TrainPiece curr = player.head; curr != null; curr = curr.prev)
            {
                if (curr.collideWith(onBoard.rect))
                {
                    placeOnBoard();
                    break;
                }
            }
        }


        /// <summary>
        /// Draw is also the game step, and the wall, pickup and self-collision checks use positions
        /// from before this frame's train update.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {            
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            // Elapsed game time drives the turn cooldown, counted down in Draw rather than in an
            // update method.
            timeToMove -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            spriteBatch.Draw(backgroundTexture, viewportRect, Color.White);
            TrainPiece curr = player.head;
            spriteBatch.Draw(curr.getImage(), new Vector2(curr.rect.X, curr.rect.Y), Color.White);
            // A 5 px margin on every side counts as the wall, and the head touching it ends the
            // run.
            if (player.head.position.X > viewportRect.Width - player.head.getImage().Width - 5 ||
               player.head.position.X < 5 ||
                player.head.position.Y < 5 ||
                player.head.position.Y > viewportRect.Height - player.head.getImage().Height - 5)
            {
                player.Die();
            }
            // Collecting the loose piece scores and places a new one at once, even in a frame
            // where the train also dies.
            if (player.collideWith(onBoard.rect))
            {
                player.Score();
                placeOnBoard();
            }
            spriteBatch.Draw(onBoard.getImage(), new Vector2(onBoard.position.X, onBoard.position.Y), Color.White);

            while (curr.prev != null)
            {
                curr = curr.prev;
                // Contact with the two segments nearest the head does not count. Short-circuiting
                // stops at the first test for the segment right behind the head, so curr.next.next
                // is read only when curr.next is not the head.
                if (player.collideWith(curr.rect) && 
                    curr.next != player.head &&
                    curr.next.next != player.head)
                {
                    player.Die();
                }
                spriteBatch.Draw(curr.getImage(), new Vector2(curr.rect.X, curr.rect.Y), Color.White);
            }


            if (!pause)
            {
                player.Update(gameTime, viewportRect);
            }
            // Shows the current train length taken from player.length.
            spriteBatch.DrawString(Fonts.HeaderFont, "Length: " + player.length.ToString(), new Vector2(scoreDrawPoint.X * viewportRect.Width, scoreDrawPoint.Y * viewportRect.Height), Color.Yellow);
            // Win and loss are mutually exclusive once the train is dead. A win reports itself in
            // `Session.miniGameSuccess` through gameWon.
            if (gameWon())
            {
                spriteBatch.DrawString(Fonts.HeaderFont, "You had a long enough train! Press RETURN to exit.", new Vector2(winDrawPoint.X * viewportRect.Width, winDrawPoint.Y * viewportRect.Height), Color.Yellow);
                success = true;
                pause = true;
            }
            if(gameLost())
            {
                spriteBatch.DrawString(Fonts.HeaderFont, "You lost! Press RETURN to exit and try again later.", new Vector2(winDrawPoint.X * viewportRect.Width, winDrawPoint.Y * viewportRect.Height), Color.Yellow);
                success = false;
                pause = true;
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Ok exits at any time. Direction keys are read only after the cooldown, in the order up,
        /// down, left, right, and each sets a unit vector on one axis, such as (0, -1) for up.
        /// </summary>
        public override void HandleInput()
        {
            Vector2 vel = new Vector2(0, 0);

            if (InputManager.IsActionTriggered(InputManager.Action.Ok))
            {
                exitGame();
            }
            else
            {

                if (timeToMove < 0)
                {
                    bool changedVel = false;

                    if (InputManager.IsActionPressed(InputManager.Action.MoveCharacterUp))
                    {
                        vel.Y = -1;
                        player.ChangeVelocity(vel);
                        changedVel = true;
                    }
                    else if (InputManager.IsActionPressed(InputManager.Action.MoveCharacterDown))
                    {
                        vel.Y = 1;
                        player.ChangeVelocity(vel);
                        changedVel = true;
                    }
                    else if (InputManager.IsActionPressed(InputManager.Action.MoveCharacterLeft))
                    {
                        vel.X = -1;
                        player.ChangeVelocity(vel);
                        changedVel = true;
                    }
                    else if (InputManager.IsActionPressed(InputManager.Action.MoveCharacterRight))
                    {
                        vel.X = 1;
                        player.ChangeVelocity(vel);
                        changedVel = true;
                    }

                    // The cooldown restarts only when a turn was given, so if no key was held, the
                    // next press is accepted at once.
                    if (changedVel)
                    {
                        timeToMove = minMoveTime;
                    }
                }
                
                base.HandleInput();

            }
        }

        /// <summary>
        /// Sets the success flags only when player.length is at least 1.
        /// </summary>
        public void UpdateOutsideData()
        {
            if (player.length >= 1)
            {
                Session.miniGameSuccess = true;
                success = true;
            }
        }

        public bool RelatedToArtifact()
        {
            return relatedToArtifact;
        }

        /// <summary>
        /// A win needs a train that is long enough and also dead; while the train is still moving,
        /// neither gameWon nor gameLost holds. Draw calls this every frame, so after a win the
        /// removal and flag update repeat each frame.
        /// </summary>
        public bool gameWon()
        {
            bool wonGame = (player.longEnough() && !player.IsAlive());

            if (wonGame)
            {
                Session.RemoveMinigames(minigameEntry);
                UpdateOutsideData();
            }

            return wonGame;
        }

        /// <summary>
        /// Lost when the train is dead without having reached longEnough.
        /// </summary>
        public bool gameLost()
        {
            return !player.IsAlive() && !player.longEnough();
        }

        /// <summary>
        /// Closes the popup, then tells the calling screen that the minigame has ended.
        /// </summary>
        public void exitGame()
        {
            ExitScreen();
            PrevScreen.miniGameEnded();
        }
    }
}
