/*
 * Runs a turn-based artillery minigame as a popup, in which the player's trebuchet and an enemy
 * trebuchet take turns lobbing boulders over a central wall. Draw both renders and advances play:
 * it updates whichever side is active, resolves hits, ground, wall and out-of-bounds, and runs the
 * enemy's approach-then-fire logic. HandleInput changes the player's angle, power or position only
 * on the player's turn with no boulder in flight. A win sets success and Session.miniGameSuccess
 * and removes the minigame entry, and exitGame returns control through PrevScreen. LoadContent
 * must run before Draw or HandleInput, since it creates the sides, wall and ground.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using RolePlayingGameData;

namespace RolePlaying
{
    class CatapultMinigameScreen : GameScreen
    {
        private Texture2D backgroundTexture;
        private Texture2D missile;
        private Texture2D line;

        private Rectangle viewportRect;
        private SpriteBatch spriteBatch;

        GamePadState previousGamePadState = GamePad.GetState(PlayerIndex.One);
        KeyboardState previousKeyboardState = Keyboard.GetState();
        
        /// <summary>
        /// Set true by a win in Draw or by UpdateOutsideData, and only ever cleared by a loss or
        /// the constructor.
        /// </summary>
        public bool success { get; set; }
        private bool relatedToArtifact;
        /// <summary>
        /// Set once the game is won or lost; nothing clears it, so play stays frozen on the result
        /// text until the Ok action exits.
        /// </summary>
        private bool pause;
        /// <summary>
        /// True while the player's side is active; ground hits and checkDeath hand the turn to the
        /// other side.
        /// </summary>
        private bool myTurn;

        /// <summary>
        /// Integer copies of the player's aim, refreshed each Draw for the text and the aim line;
        /// the 45s set in the constructor show only until the first Draw.
        /// </summary>
        private int angle, power;

        private Rectangle ground;
        private CatapultWall wall;

        //holds what to award the player
        MapEntry<Minigame> minigameEntry;

        //makes enemy close distance at start of game
        private float idealDist, EPSILON = 2, rightbound = 300;
        private Random random = new Random();

        private CatapultEnemy enemy;
        private CatapultPlayer player;

        //this is used to return to previous screen at end of the game (passed in constructor)
        public MinigameScreen PrevScreen { get; set; }

        //relevant variables
        private Vector2 angleDrawPoint = new Vector2(0.05f, 0.05f);
        /// <summary>
        /// Text anchors are fractions of the viewport size, e.g. on an 800x480 viewport
        /// powerDrawPoint lands at (40, 48).
        /// </summary>
        private Vector2 powerDrawPoint = new Vector2(0.05f, 0.1f);
        private Vector2 winDrawPoint = new Vector2(0.2f, 0.15f);

        public CatapultMinigameScreen(MinigameScreen prevScreen, MapEntry<Minigame> minigameEntry)
        {
            IsPopup = true;
            // Cleared at once so a result from an earlier game doesn't carry into this one.
            Session.miniGameSuccess = false;

            PrevScreen = prevScreen;

            success = false;
            relatedToArtifact = false;
            myTurn = true;

            angle = 45;
            power = 45;

            this.minigameEntry = minigameEntry;
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            spriteBatch = ScreenManager.SpriteBatch;
            
            viewportRect = new Rectangle(0, 0, viewport.Width, viewport.Height);
            // The ground's top edge sits at three quarters of the height (360 on a 480-high
            // viewport); its height makes it reach past the bottom, so only that top edge matters
            // for intersection.
            ground = new Rectangle(0, viewport.Height - viewport.Height / 4, viewport.Width, viewport.Height - viewport.Height / 4);
           
            backgroundTexture = content.Load<Texture2D>("CatapultMinigame\\catapultbg_actual");
            missile = content.Load<Texture2D>("CatapultMinigame\\boulder");
            player = new CatapultPlayer(content.Load<Texture2D>("CatapultMinigame\\trebuchet_left"));
            enemy = new CatapultEnemy(content.Load<Texture2D>("CatapultMinigame\\trebuchet_right"), missile);
            line = content.Load<Texture2D>("CatapultMinigame\\line");
            wall = new CatapultWall(content.Load<Texture2D>("CatapultMinigame\\wall_actual"));
            wall.putWallAt(new Point(viewportRect.Width / 2 - 25, viewportRect.Height / 2));

            // The starting gap between the two trebuchets becomes the gap the enemy tries to keep,
            // so this must follow their creation.
            idealDist = enemy.position.X - player.position.X;

            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.Draw(backgroundTexture, viewportRect, Color.White);
            spriteBatch.Draw(enemy.image, enemy.position, Color.White);
            spriteBatch.Draw(player.image, player.position, Color.White);
            Vector2 linePosition = new Vector2(player.position.X + player.image.Width, player.position.Y - line.Height + 10); 
            // Rotating by -angle tilts the line upward because screen Y grows downward; the scale
            // is 2*power/100, so power 45 draws at 0.9 and power 50 at full size.
            spriteBatch.Draw(line, linePosition, null, Color.White, MathHelper.ToRadians(-angle), new Vector2(0, line.Height / 2), new Vector2(2.0f*power / 100, 2.0f*power / 100), SpriteEffects.FlipHorizontally, 1.0f);
            spriteBatch.Draw(wall.image, wall.position, Color.White);

            // After a win or loss nothing moves; only the static scene and the result text are
            // drawn.
            if (!pause) {
                if (myTurn)
                {
                    player.Update(gameTime, viewportRect);
                    if (player.missile.isAlive())
                    {
                        // checkDeath may already have killed the boulder and flipped the turn; the
                        // ground branch below sets myTurn to false rather than toggling, so the
                        // result stays false either way.
                        checkDeath(player.missile);
                        spriteBatch.Draw(player.missile.image, player.missile.position, Color.White);
                        // A hit on the enemy is tested before the ground, so a boulder touching
                        // both counts as a hit.
                        if (enemy.collideWith(player.missile.rect))
                        {
                            enemy.Die();
                        }
                        else if (ground.Intersects(player.missile.rect))
                        {
                            player.missile.Die();
                            myTurn = false;
                        }
                    }
                }
                else
                {
                    enemy.Update(gameTime, viewportRect);
                    if (enemy.missile.isAlive())
                    {
                        checkDeath(enemy.missile);
                        spriteBatch.Draw(enemy.missile.image, enemy.missile.position, Color.White);
                        if (player.collideWith(enemy.missile.rect))
                        {
                            player.Die();
                        }
                        else if (ground.Intersects(enemy.missile.rect))
                        {
                            enemy.missile.Die();
                            // Set, not toggled, for the same reason as on the player's side:
                            // checkDeath may already have flipped it to true.
                            myTurn = true;
                        }
                    }
                    else
                    {
                        // If the enemy is pinned within EPSILON of the right edge while the player
                        // is past rightbound, it can't widen the gap any further, so it fires from
                        // where it stands.
                        if (enemy.position.X > viewportRect.Width - enemy.image.Width - EPSILON && player.position.X > rightbound - EPSILON)
                        {
                            enemy.move(0f);
                            enemy.fire(missile);
                        }

                        else if ((enemy.position.X - player.position.X) < idealDist - EPSILON)
                        {
                            enemy.move(0.3333f);
                        }
                        else if ((enemy.position.X - player.position.X) > idealDist + EPSILON)
                        {
                            enemy.move(-0.3333f);
                        }
                        else
                        {
                            enemy.move(0f);
                            enemy.fire(missile);
                        }
                    }
                }
            }

            // Casting truncates the player's fractional angle and power, so 44.9 shows as 44.
            angle = (int)player.angle;
            power = (int)player.power;

            spriteBatch.DrawString(Fonts.HeaderFont, "Angle: " + angle.ToString(), new Vector2(angleDrawPoint.X * viewportRect.Width, angleDrawPoint.Y * viewportRect.Height), Color.Yellow);
            spriteBatch.DrawString(Fonts.HeaderFont, "Power: " + power.ToString(), new Vector2(powerDrawPoint.X * viewportRect.Width, powerDrawPoint.Y * viewportRect.Height), Color.Yellow);

            if (gameLost())
            {
                spriteBatch.DrawString(Fonts.HeaderFont, "You lost! Press RETURN to exit and try again later.", new Vector2(winDrawPoint.X * viewportRect.Width, winDrawPoint.Y * viewportRect.Height), Color.Yellow);
                success = false;
                pause = true;
            }
            // gameWon is tested on each frame, and each time it finds the enemy dead it removes
            // the minigame entry again.
            if (gameWon())
            {
                spriteBatch.DrawString(Fonts.HeaderFont, "You hit the other trebuchet! Press RETURN to exit.", new Vector2(winDrawPoint.X * viewportRect.Width, winDrawPoint.Y * viewportRect.Height), Color.Yellow);

                success = true;
                Session.miniGameSuccess = true;
                pause = true;
            }

            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Kills the boulder and toggles the turn when it leaves through the left or right edge,
        /// drops below the bottom, or touches the ground or the wall. The top edge isn't tested, so
        /// a high shot keeps flying until it falls back. The toggle is right only because Draw
        /// passes in the active side's boulder.
        /// </summary>
        public void checkDeath(CannonMissile missile)
        {
            Vector2 position = missile.position;

            // checks if it's out of bound horizontally, vertically below bottom, or collides with ground/wall
            if (position.X < 0 || position.X > viewportRect.Width || position.Y > viewportRect.Height || missile.rect.Intersects(ground) || missile.rect.Intersects(wall.rect))
            {
                missile.Die();
                myTurn = !myTurn;
            }
        }

        /// <summary>
        /// Ok exits at any time, even mid-game, without touching success. Otherwise at most one
        /// gated action runs per frame, in the order angle, power, fire, move.
        /// </summary>
        public override void HandleInput()
        {
            if (InputManager.IsActionTriggered(InputManager.Action.Ok))
            {
                exitGame();
            }
            else
            {
                if (InputManager.IsActionPressed(InputManager.Action.MoveCharacterUp) && !player.missile.isAlive() && myTurn)
                {
                    player.ChangeAngle(0.3333f);
                }
                else if (InputManager.IsActionPressed(InputManager.Action.MoveCharacterDown) && !player.missile.isAlive() && myTurn)
                {
                    player.ChangeAngle(-0.3333f);
                }
                else if (InputManager.IsActionPressed(InputManager.Action.MoveCharacterRight) && !player.missile.isAlive() && myTurn)
                {
                    player.ChangePower(0.3333f);
                }
                else if ((InputManager.IsActionPressed(InputManager.Action.MoveCharacterLeft)) && !player.missile.isAlive() && myTurn)
                {
                    player.ChangePower(-0.3333f);
                }
                else if (InputManager.IsActionPressed(InputManager.Action.MiniGameAction) && !player.missile.isAlive() && myTurn)
                {
                    player.fire(missile);
                }
                else if (InputManager.IsActionPressed(InputManager.Action.MinigameMoveRight) && !player.missile.isAlive() && myTurn)
                {
                    player.move(0.3333f);
                }
                else if (InputManager.IsActionPressed(InputManager.Action.MinigameMoveLeft) && !player.missile.isAlive() && myTurn)
                {
                    player.move(-0.3333f);
                }
                else
                {
                    // Zero changes are passed whenever no gated action applies, which includes
                    // every frame of the enemy's turn.
                    player.ChangeAngle(0);
                    player.ChangePower(0);
                    player.move(0);
                }
                base.HandleInput();
            }
        }

        /// <summary>
        /// Reports success whenever the last integer power read in Draw is at least 1, whatever the
        /// outcome of the game.
        /// </summary>
        public void UpdateOutsideData()
        {
            if (power >= 1)
            {
                Session.miniGameSuccess = true;
                success = true;
            }
        }

        public bool RelatedToArtifact()
        {
            return relatedToArtifact;
        }

        public bool gameWon()
        {
            bool won = !enemy.isAlive();
            if(won)
                Session.RemoveMinigames(minigameEntry);
            return won;
        }

        public bool gameLost()
        {
            return !player.isAlive();
        }

        /// <summary>
        /// Closes this popup before notifying the previous screen; PrevScreen must be set, or the
        /// second call fails.
        /// </summary>
        public void exitGame()
        {
            ExitScreen();
            PrevScreen.miniGameEnded();
        }
    }
}
