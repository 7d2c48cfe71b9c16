using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using RolePlayingGameData;

using DinoUtility;

namespace RolePlaying
{
    class DinosaurMinigameScreen : GameScreen
    {
        #region Fields
        Texture2D backgroundTexture;

        Rectangle viewportRect;
        SpriteBatch spriteBatch;

        static int maxEnemies = 5;
        static int maxFruits = 4;

        string[] dinosaurNames = new String[6];
        string[] fruitNames = new String[5];

        GamePadState previousGamePadState = GamePad.GetState(PlayerIndex.One);
        KeyboardState previousKeyboardState = Keyboard.GetState();

        bool relatedToArtifact;        
        bool pause = false;
        
        MapEntry<Minigame> minigameEntry;

        //Game Objects
        int lives, score;
        DinoDinosaur[] enemies;
        DinoFruit[] fruits;
        DinoPlayer player;
        Random random = new Random();

        /// <summary>
        /// Gets or sets whether the player succeeded in the minigame. Defaults to false.
        /// </summary>
        private bool _success;
        public bool success
        {
            get { return _success; }
            set { _success = value; }
        }

        private MinigameScreen _PrevScreen;
        public MinigameScreen PrevScreen { get { return _PrevScreen; } set { _PrevScreen = value; } }

        /// <summary>
        /// Draw point of user's remaining lives.
        /// </summary>
        Vector2 livesDrawPoint = new Vector2(0.05f, 0.05f);
        /// <summary>
        /// Draw point of user's score.
        /// </summary>
        Vector2 scoreDrawPoint = new Vector2(0.05f, 0.1f);
        /// <summary>
        /// Draw point of win screen.
        /// </summary>
        Vector2 winDrawPoint = new Vector2(0.2f, 0.15f);
        #endregion

        public DinosaurMinigameScreen(MinigameScreen
            prevScreen, MapEntry<Minigame> minigameEntry)
        {
            IsPopup = true;
            // Reset so a result from an earlier minigame does not carry into this one.
            Session.miniGameSuccess = false;
            PrevScreen = prevScreen;
            success = false;
            relatedToArtifact = false;
            this.minigameEntry = minigameEntry;
        }

        /// <summary>
        /// Load the resources needed for the game.
        /// </summary>
        public override void LoadContent()
        {


            ContentManager content = ScreenManager.Game.Content;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            spriteBatch = ScreenManager.SpriteBatch;

            // Fixed at load time; later viewport changes are not picked up.
            viewportRect = new Rectangle(0, 0, viewport.Width, viewport.Height);

            backgroundTexture = content.Load<Texture2D>(@"DinosaurMinigame\\dinosaurbg");
 
            dinosaurNames[0] = "ankylosaurus";
            dinosaurNames[1] = "ankylosaurus3";
            dinosaurNames[2] = "parasaurolophus";
            dinosaurNames[3] = "parasaurolophus3";
            dinosaurNames[4] = "triceratops";
            dinosaurNames[5] = "triceratops3";


            enemies = new DinoDinosaur[maxEnemies];
            for (int i = 0; i < maxEnemies; i++)
            {
                int rand = random.Next(dinosaurNames.Length);
                int XPos = random.Next(1000);
                int YPos = random.Next(1000);
                // ContentManager caches by asset name, so repeated picks of one name share a
                // texture.
                enemies[i] = new DinoDinosaur(content.Load<Texture2D>(
                    @"DinosaurMinigame\\" + dinosaurNames[rand]), i);
                enemies[i].putEnemyAt(XPos, YPos);
            }

            fruitNames[0] = "apple";
            fruitNames[1] = "banana";
            fruitNames[2] = "grapes";
            fruitNames[3] = "orange";
            fruitNames[4] = "strawberry";

            fruits = new DinoFruit[maxFruits];
            for (int i = 0; i < maxFruits; i++)
            {
                int rand = random.Next(fruitNames.Length);
                int XPos = random.Next(1000);
                int YPos = random.Next(1000);
                fruits[i] = new DinoFruit(content.Load<Texture2D>(
                    @"DinosaurMinigame\\" + fruitNames[rand]), i);
                fruits[i].putFruitAt(XPos, YPos);
            }

            player = new DinoPlayer(content.Load<Texture2D>(@"DinosaurMinigame\\player"));

            base.LoadContent();
        }

        /// <summary>
        /// Draw game object to the window.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        { 
            // This method also runs the game logic: collisions, movement and the win and loss
            // checks all happen here between Begin and End, so every frame's rules depend on Draw
            // being called.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.Draw(backgroundTexture, viewportRect, Color.White);

            foreach (DinoDinosaur enemy in enemies)
            {
                if (enemy.alive)
                {
                    //Dinosaur eats game character
                    if (player.collideWith(enemy.rect))
                    {
                        enemy.alive = false;
                        player.Die();
                    }

                    spriteBatch.Draw
                        (enemy.image,
                        new Vector2(enemy.rect.X, enemy.rect.Y),
                        Color.White);
                }

                //Replace dinosaur if it exits the screen
                if (enemy.position.X < -500)
                    enemy.putEnemyAt(random.Next(1000), random.Next(1000));

                // Moving and respawning continue for eaten dinosaurs too; only drawing and
                // collision are skipped.
                if (!pause)
                    enemy.Update(gameTime);
            }

            //Draw Fruits
            foreach (DinoFruit fruit in fruits)
            {
                if (fruit.alive)
                {
                    //Game character eats fruit
                    if (player.collideWith(fruit.rect))
                    {
                        fruit.alive = false;
                        player.Score();
                    }

                    spriteBatch.Draw
                        (fruit.image,
                        new Vector2(fruit.rect.X, fruit.rect.Y),
                        Color.White);
                }

                //Replace fruit if it exits the screen
                if (fruit.position.X < -500)
                    fruit.putFruitAt(random.Next(1000), random.Next(1000));

                if (!pause)
                    fruit.Update(gameTime);
            }

            //Draw character
            spriteBatch.Draw(player.image, player.position, Color.White);

            //Update the character's position if the game has not been paused
            if (!pause)
                player.Update(gameTime, viewportRect);
           
            //Show game stats
            lives = player.lives;
            score = player.fruits;
            spriteBatch.DrawString(Fonts.HeaderFont, "Lives: " + lives.ToString()
               , new Vector2((livesDrawPoint.X * viewportRect.Width)
                   , (livesDrawPoint.Y * viewportRect.Height))
               , Color.Yellow);
            spriteBatch.DrawString(Fonts.HeaderFont, "Fruit: " + score.ToString()
               , new Vector2((scoreDrawPoint.X * viewportRect.Width)
                   , (scoreDrawPoint.Y * viewportRect.Height))
               , Color.Yellow);

            // Show loss state and pause
            if (gameLost())
            {
                spriteBatch.DrawString(Fonts.HeaderFont, "You lost! Press RETURN to exit and try again later."
               , new Vector2((winDrawPoint.X * viewportRect.Width)
                   , (winDrawPoint.Y * viewportRect.Height))
               , Color.Yellow);
                success = false;
                // Nothing in this class clears pause, so a finished game stays frozen until the
                // player exits.
                pause = true;
            }
            // Show win state and pause
            if (gameWon())
            {
                spriteBatch.DrawString(Fonts.HeaderFont, "You made it through them all! Press RETURN to exit."
               , new Vector2((winDrawPoint.X * viewportRect.Width)
                   , (winDrawPoint.Y * viewportRect.Height))
               , Color.Yellow);
                success = true;
                pause = true;
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Handle overall input.
        /// </summary>
        public override void HandleInput()
        {
            // Ok is checked first, so an exit frame applies no movement and skips the base input
            // handling.
            if (InputManager.IsActionTriggered(InputManager.Action.Ok))
                exitGame(); // If the player pressed the Ok button, they have given up.
            else
            {
                if (InputManager.IsActionPressed(InputManager.Action.MoveCharacterUp))
                    player.ChangeVelocity(-1); // Make the player move up
                else if (InputManager.IsActionPressed(InputManager.Action.MoveCharacterDown))
                    player.ChangeVelocity(1); // Make the player move down
                else
                    player.ChangeVelocity(0); // Make the player not move
                
                base.HandleInput();
            }
        }

        /// <summary>
        /// "Finishes" the action.
        /// </summary>
        public void UpdateOutsideData()
        {
            // Reads the score cached by the last Draw, so before any Draw it is still 0. The
            // threshold here is one fruit, independent of the player's enoughFruit check.
            if(score >= 1)
            {
                Session.miniGameSuccess = true;
                success = true;
            }
        }

        /// <summary>
        /// Gets whether the minigame has anything to do witht he completion of an artifact quest.
        /// </summary>
        /// <returns></returns>
        public bool RelatedToArtifact()
        {
            return relatedToArtifact;
        }

        /// <summary>
        /// Check to see if the player has won the game.
        /// </summary>
        /// <returns>Returns true if player has won.</returns>
        public bool gameWon()
        {
            // Check to see if the player has won the game
            bool state = player.enoughFruit();
            if (state)
            {
                Session.RemoveMinigames(minigameEntry); //Stop players from playing this minigame again.
                UpdateOutsideData();
            }
            return state;
        }

        /// <summary>
        /// Check to see if the player has lost the game.
        /// </summary>
        /// <returns>Returns true if player has lost.</returns>
        public bool gameLost()
        {
            // Make sure the player has not lost the game
            return !player.IsAlive();
        }

        /// <summary>
        /// Forcefully ends the minigame
        /// </summary>
        public void exitGame()
        {
            ExitScreen();
            // PrevScreen must be set by the constructor, or this call fails after the screen has
            // already begun exiting.
            PrevScreen.miniGameEnded();
        }
    }
}
