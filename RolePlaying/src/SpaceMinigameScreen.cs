/*
 * Runs a space shooter as a popup: a 3 by 6 formation of enemy ships sweeps side to side and fires
 * at the player, and a boss follows once every ship is destroyed. Draw does more than render. It
 * reverses the formation at screen edges, resolves missile hits through shipDrawingUpdates and
 * bossDrawingUpdates, advances ships, and checks for loss and win, freezing movement through pause
 * when either happens. HandleInput maps held directions to player velocity and the action button
 * to firing. The shared numLeft count of living ships speeds the formation up as it shrinks, and a
 * win removes the minigame entry from the session.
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
        class SpaceMinigameScreen : GameScreen
        {
            /// <summary>
            /// Static fields shared by all instances. Together they size the enemies array and the
            /// starting numLeft, 6 * 3 = 18.
            /// </summary>
            static int maxEnemiesPerRow = 6; //initial value
            static int alienRows = 3; //initial value
            Texture2D backgroundTexture;
            Texture2D missileImageMe;
            Texture2D missileImageAlien;
            Rectangle viewportRect;
            SpriteBatch spriteBatch;
            bool relatedToArtifact;
            /// <summary>
            /// Set once the game is lost or won. While it is true, the player, ships and boss stop
            /// moving and firing, and missiles are no longer drawn.
            /// </summary>
            bool pause;
            GamePadState previousGamePadState = GamePad.GetState(PlayerIndex.One);
            KeyboardState previousKeyboardState = Keyboard.GetState();
            /// <summary>
            /// Set during Draw when a living ship reaches a screen edge while moving toward it; the
            /// next Draw reverses the whole formation and clears it.
            /// </summary>
            public bool flipRight;
            /// <summary>
            /// Ends each Draw true only if no enemy ship is alive, which is what lets the boss
            /// section run.
            /// </summary>
            public bool onBoss = false;
            /// <summary>
            /// Number of living enemy ships. It drops by one on each kill and is the divisor that
            /// scales formation speed.
            /// </summary>
            public int numLeft;

            MapEntry<Minigame> minigameEntry;
            int lives;
            SpaceEnemy[] enemies;
            SpacePlayer player;
            SpaceBoss boss;
            /// <summary>
            /// Each living ship fires on any frame where NextDouble exceeds this, roughly a 1
            /// percent chance per ship per frame.
            /// </summary>
            static float percentAlienShot = 0.99f; //intial value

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
            Vector2 livesDrawPoint = new Vector2(0.05f, 0.05f);
            Vector2 bosslivesDrawPoint = new Vector2(0.05f, 0.1f);
            Vector2 winDrawPoint = new Vector2(0.2f, .15f);

            public SpaceMinigameScreen(MinigameScreen prevScreen, MapEntry<Minigame> minigameEntry)
            {
                IsPopup = true;
                // Clears the session-wide result when the screen is built, so only a win in this
                // round sets it back to true.
                Session.miniGameSuccess = false;

                PrevScreen = prevScreen;

                success = false;
                relatedToArtifact = false;

                flipRight = false;
                onBoss = false;

                // Starts at the full formation count, matching the number of ships LoadContent
                // creates.
                numLeft = (alienRows * maxEnemiesPerRow);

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
                this.viewportRect = new Rectangle
                    (0, 0, viewport.Width, viewport.Height);
                this.backgroundTexture = content.Load<Texture2D>("SpaceMinigame\\spacebg");
                enemies = new SpaceEnemy[maxEnemiesPerRow * alienRows];
                
                for (int i = 0; i < alienRows; i++)
                {
                    for (int j = 0; j < maxEnemiesPerRow; j++)
                    {
                        // The ship for row i, column j sits at index i * 6 + j; row 2, column 3 is
                        // index 15.
                        enemies[i * maxEnemiesPerRow + j] = new SpaceEnemy(content.Load<Texture2D>("SpaceMinigame\\battleship"), i, j);
                        enemies[i * maxEnemiesPerRow + j].putEnemy();
                    }
                }

                this.missileImageMe = content.Load<Texture2D>("SpaceMinigame\\laser_beam");
                this.missileImageAlien = content.Load<Texture2D>("SpaceMinigame\\laser_beam2");
                this.player = new SpacePlayer(content.Load<Texture2D>("SpaceMinigame\\spaceship"));
                this.boss = new SpaceBoss(content.Load<Texture2D>("SpaceMinigame\\villain_ship"));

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


                    // Starts each frame true; any living ship passing through shipDrawingUpdates
                    // sets it false before the boss block reads it.
                    onBoss = true;
                    if (!flipRight)
                    {

                        //draw the enemies
                        foreach (SpaceEnemy enemy in enemies)
                        {
                            // Only a living ship triggers the reversal, and only while heading
                            // past an edge: left of x = 10 while moving left, or with its right
                            // side beyond the viewport while moving right.
                            if ((((enemy.position.X < 10) && (enemy.velocity.X < 0)) || (((enemy.position.X > (viewportRect.Width - enemy.image.Width))) && (enemy.velocity.X > 0)))
                                && enemy.alive)
                            {
                                flipRight = true;
                            }
                            // Called for every ship, dead or alive, so missile hits keep resolving
                            // and Update runs for each one.
                            shipDrawingUpdates(gameTime, enemy);

                        }

                        spriteBatch.Draw(player.image, player.position, Color.White);
                        if (pause == false)
                        {
                            player.Update(gameTime, viewportRect);
                        }

                    }
                    else
                    {
                        //draw the enemies
                        foreach (SpaceEnemy enemy in enemies)
                        {
                            // Every ship, dead ones included, gets the reversed direction. Speed
                            // is scaled by total ships over living ones: with 18 ships and 6 left,
                            // X speed is three times standardVelocity.X. A ship moving left gets
                            // the positive scaled value and standard Y; one moving right gets both
                            // negated.
                            if (enemy.velocity.X < 0)
                            {
                                enemy.velocity.X = enemy.standardVelocity.X * (alienRows * maxEnemiesPerRow) / numLeft;
                                enemy.velocity.Y = enemy.standardVelocity.Y;
                            }
                            else
                            {
                                enemy.velocity.X = -1 * enemy.standardVelocity.X * (alienRows * maxEnemiesPerRow) / numLeft;
                                enemy.velocity.Y = -1 * enemy.standardVelocity.Y;
                            }
                            
                            shipDrawingUpdates(gameTime, enemy);
                            // Cleared inside the loop, so the reversal happens on exactly one
                            // frame per edge hit.
                            flipRight = false;
                            
                        }

                        spriteBatch.Draw(player.image, player.position, Color.White);
                        if (pause == false)
                        {
                            player.Update(gameTime, viewportRect);
                        }
                    }

                    if (onBoss)
                    {
                        // A downed boss with lives left has putEnemy called instead of showing the
                        // lives text this frame. Otherwise the text shows, including 0 once lives
                        // run out.
                        if ((!boss.alive) && (boss.lives != 0))
                        {
                            boss.putEnemy();
                        }
                        else
                        {
                            this.spriteBatch.DrawString
                                 (Fonts.HeaderFont, "Boss Lives: " + boss.lives + "", new Vector2(
                                     this.bosslivesDrawPoint.X * this.viewportRect.Width,
                                     this.bosslivesDrawPoint.Y * this.viewportRect.Height), Color.Yellow);
                        }
                        

                        // Unlike the formation, the boss bounces at once: both velocity components
                        // flip when it passes x = 0 or the right edge while moving outward.
                        if ((((boss.position.X < 0) && (boss.velocity.X < 0)) || (((boss.position.X > (viewportRect.Width - boss.image.Width))) && (boss.velocity.X > 0)))
                            && boss.alive)
                        {
                            boss.velocity.X *= -1;
                            boss.velocity.Y *= -1;
                        }

                        this.spriteBatch.Draw(boss.image, boss.position, Color.White);
                        bossDrawingUpdates(gameTime, boss);
                    }

                    // draw the lives
                    lives = player.lives;
                    // Lives are copied from the player every frame, so the count shown is the
                    // player's current value.
                    this.spriteBatch.DrawString
                        (Fonts.HeaderFont, "Lives: " + lives + "", new Vector2(
                            this.livesDrawPoint.X * this.viewportRect.Width,
                            this.livesDrawPoint.Y * this.viewportRect.Height), Color.Yellow);

                    // draw the message box
                    if (gameLost())
                    {
                        // Loss and win are both checked each frame. Either one sets pause, which
                        // stops movement but leaves the screen open until Ok.
                        this.spriteBatch.DrawString(
                            Fonts.HeaderFont,
                            "You lost! Press RETURN to exit and try again later.",
                            new Vector2(this.winDrawPoint.X * this.viewportRect.Width, this.winDrawPoint.Y * this.viewportRect.Height), Color.Yellow);

                        //This player loses
                        success = false;
                        pause = true;
                    }
                    if (gameWon())
                    {
                        this.spriteBatch.DrawString(
                            Fonts.HeaderFont,
                            "You've defeated the General! Press RETURN to exit.",
                            new Vector2(this.winDrawPoint.X * this.viewportRect.Width, this.winDrawPoint.Y * this.viewportRect.Height), Color.Yellow);

                        //This player wins, yay!
                        success = true;
                        Session.miniGameSuccess = true;
                        
                        pause = true;
                    }
                    this.spriteBatch.End();

                base.Draw(gameTime);
            }

            public void bossDrawingUpdates(GameTime gameTime, SpaceBoss boss)
            {
                // Each live boss missile either hits the player, which consumes it and calls
                // player.Die, or is drawn when not paused.
                foreach (SpaceMissile missile in boss.missiles)
                {
                    if (missile.alive)
                    {
                        // see if my ship is hit
                        if (player.collideWith(missile.rect))
                        {
                            missile.alive = false;
                            player.Die();
                        }
                        else
                        {
                            if (pause == false)
                            {
                                // draw the missile
                                spriteBatch.Draw(missile.image, new Vector2(missile.rect.X, missile.rect.Y), Color.White);
                            }
                        }
                    }
                }
                if (player.missile.alive)
                {
                    // A player missile that overlaps a living boss is consumed and boss.die is
                    // called; a boss that is down cannot absorb it.
                    if (boss.collideWith(player.missile.rect) && boss.alive)
                    {
                        player.missile.alive = false;
                        boss.die();
                    }
                    else
                    {
                        if (pause == false)
                        {
                            // draw the missile
                            spriteBatch.Draw(player.missile.image, new Vector2(player.missile.rect.X, player.missile.rect.Y), Color.White);
                        }
                    }
                }
                if (boss.alive)
                {
                    spriteBatch.Draw(boss.image, new Vector2(boss.rect.X, boss.rect.Y), Color.White);
                }
                    
                

                // Boss movement and firing stop while paused. A living boss fires when NextDouble
                // exceeds 0.9, about one frame in ten.
                if (pause == false)
                {
                    // update the boss's position
                    boss.Update(gameTime);

                    // and maybe shoot
                    if (random.NextDouble() > .9)
                        if (boss.alive)
                            boss.fire(missileImageAlien);
                }
            }

            public void shipDrawingUpdates(GameTime gameTime, SpaceEnemy ship)
            {
                // Ship missiles follow the same rule as the boss's: a hit consumes the missile and
                // calls player.Die.
                if (ship.missile.alive)
                {
                    // see if my ship is hit
                    if (player.collideWith(ship.missile.rect))
                    {
                        ship.missile.alive = false;
                        player.Die();
                    }
                    else
                    {
                        if (pause == false)
                        {
                            // draw the missile
                            spriteBatch.Draw(ship.missile.image, new Vector2(ship.missile.rect.X, ship.missile.rect.Y), Color.White);
                        }
                    }
                }
                if (player.missile.alive)
                {
                    // A kill consumes the player's missile and lowers numLeft before the ship
                    // dies, which raises formation speed at the next reversal.
                    if (ship.collideWith(player.missile.rect) && ship.alive)
                    {
                        player.missile.alive = false;
                        numLeft--;
                        ship.die();
                    }
                    else
                    {
                        if (pause == false)
                        {
                            // draw the missile
                            spriteBatch.Draw(player.missile.image, new Vector2(player.missile.rect.X, player.missile.rect.Y), Color.White);
                        }
                    }
                }
                // Any living ship clears onBoss, holding off the boss phase for this frame.
                if (ship.alive)
                {
                    onBoss = false;
                    // draw the enemy
                    spriteBatch.Draw(ship.image, new Vector2(ship.rect.X, ship.rect.Y), Color.White);
                }

                // Update is called for dead ships too while not paused; only living ones may fire.
                if (pause == false)
                {
                    // update this ship's position
                    ship.Update(gameTime);

                    // and maybe shoot
                    if (random.NextDouble() > percentAlienShot)
                        if (ship.alive)
                            ship.fire(missileImageAlien);
                }
            }

            /// <summary>
            /// Lets the game respond to player input using only ScreenManager.InputManager.
            /// </summary>
            public override void HandleInput()
            {
                //player should always have ammo since it's not used up
                if (player.hasAmmo)
                {
                    player.hasAmmo = true;
                }
                else
                {
                    player.hasAmmo = false;
                }

                // Ok leaves at once, whatever the game's state; no win check guards it here.
                if (InputManager.IsActionTriggered(InputManager.Action.Ok))
                {
                    exitGame();
                    return;
                }

                // These are held actions, not triggers. Left takes priority over right, and fire
                // is reached only when neither direction is held, so firing leaves the last
                // velocity unchanged. With nothing held, the ship stops.
                if (InputManager.IsActionPressed(InputManager.Action.MoveCharacterLeft))
                    player.ChangeVelocity(-.5f);
                else if (InputManager.IsActionPressed(InputManager.Action.MoveCharacterRight))
                    player.ChangeVelocity(.5f);
                else if (InputManager.IsActionPressed(InputManager.Action.MiniGameAction))
                    player.fire(missileImageMe);
                else
                    player.ChangeVelocity(0);

                base.HandleInput();

            }

            public void UpdateOutsideData()
            {
                // Marks success with no condition, unlike gameWon, which needs every enemy and the
                // boss down.
                Session.miniGameSuccess = true;
                success = true;
            }

            public bool RelatedToArtifact()
            {
                return relatedToArtifact;
            }

            //This function checks whether the boss and every enemy ship have been destroyed
            public bool gameWon()
            {
                // Won only when the boss and all ships are down; the first living ship ends the
                // scan. A win removes the minigame entry, and this repeats each frame the check
                // holds.
                bool check = true;
                if (boss.alive) check = false;
                foreach (SpaceEnemy enemy in enemies)
                {
                    if (enemy.alive)
                    {
                        check = false;
                        break;
                    }
                }
                if (check) Session.RemoveMinigames(minigameEntry);
                return check;
            }

            public bool gameLost()
            {
                // Lost as soon as the player reports not alive, which depends on SpacePlayer's own
                // life tracking.
                return (!player.IsAlive());
            }

            public void exitGame()
            {
                    // Closes this screen first, then notifies the previous screen that the
                    // minigame ended.
                    ExitScreen();
                    PrevScreen.miniGameEnded();
            }

        }
}
