#region File Description
//single screen game for hangman
#endregion

#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using RolePlayingGameData;
#endregion

namespace RolePlaying
{
    /// <summary>
    /// Shows one blanked-out sentence, reveals the letters the player types and counts the distinct
    /// wrong letters.
    /// </summary>
    class HangmanMinigameScreen : GameScreen
    {
        #region Variables and Properties

        private Texture2D backgroundTexture;
        private Texture2D selectedTexture;
        
        private Rectangle viewportRect;

        private SpriteBatch spriteBatch;

        private bool relatedToArtifact;
        //The entire sentence
        private string currentSentence;
        //just the word we are guessing in the sentence
        private string currentWord;
        //new word w/ underscores
        private string underscoreWord;
        //Hold wrong letters guessed
        private List<char> missed;
        //get info about the minigame
        private MapEntry<Minigame> minigameEntry;
        //get info about the input
        private GamePadState previousGamePadState;
        private KeyboardState previousKeyboardState;
        //help to get a random sentence
        private Random random;
        //score to measure number wrong
        private int score;
        //points to draw on the screen
        private Vector2 scoreDrawPoint;
        private Vector2 winDrawPoint;
        private Vector2 sentenceDrawPoint;
        private Vector2 wordDrawPoint;
        //setup sentence list
        private string[,] sentenceList = {
            //first column is the sentence, second is the word you are to guess
                { "The informal political alliance formed by Julius Caesar, Pompeius Magnus ('Pompey the Great') and "
                    + "Marcus Crassus was called the First _______.", "Triumvirate" },
                { "Someone who engaged in armed combat with other people or wild animals for the entertainment of others "
                    + "was called a _______. The most famous arena where this took place is the Colosseum in Rome.", "gladiator"},
                { "In the year 79, Mount Vesuvius erupted, covering the surrounding countryside in ash. The most famous "
                    + "city affected is called _______, which was completely buried and only rediscovered over a thousand "
                    +"years later.", "pompeii"},
                { "What was the language spoken in Ancient Rome?", "Latin"},
                { "Religions such as Christianity and Judaism believe in one god. This is called monotheism. However, the "
                    +"Ancient Romans believed in many gods. What is this called?", "polytheism"}
            };

        //check if the game was won
        private bool isSuccess;
        public bool success
        {
            get { return isSuccess; }
            set { isSuccess = value; }
        }
        //used to return to previous screen at end of game
        private MinigameScreen prevScreen;
        public MinigameScreen PrevScreen
        {
            get { return prevScreen; }
            set { prevScreen = value; }
        }
        #endregion

        #region Initialization
        public HangmanMinigameScreen(MinigameScreen prevScreen, MapEntry<Minigame> minigameEntry)
        {
            //setup missed
            missed = new List<char>();
            //get GamePadState and KeyboardState
            previousGamePadState = GamePad.GetState(PlayerIndex.One);
            previousKeyboardState = Keyboard.GetState();

            //set it up for random sentences
            random = new Random();

            //setup points to draw on the screen
            scoreDrawPoint = new Vector2(0.05f, 0.05f);
            winDrawPoint = new Vector2(0.2f, 0.15f);
            sentenceDrawPoint = new Vector2(0.1f, 0.9f);
            wordDrawPoint = new Vector2(0.2f, 0.8f);

            // As a popup, this screen is drawn over the screen that opened it.
            IsPopup = true;

            // The shared flag is cleared when the screen is created, so a result from an earlier
            // minigame is not carried over.
            Session.miniGameSuccess = false;

            //set it for calling back
            PrevScreen = prevScreen;

            //let system know success is not achieved
            success = false;

            //boolean for specific artifact quest follower mini game
            relatedToArtifact = false;

            //setup minigame to take info from the map
            this.minigameEntry = minigameEntry;
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            spriteBatch = ScreenManager.SpriteBatch;

            viewportRect = new Rectangle(0, 0, viewport.Width, viewport.Height);

            backgroundTexture = content.Load<Texture2D>(@"Hangman\\hangmanbg");

            //setup sentence for the game

            int row = random.Next(sentenceList.GetLength(0));
            // Column 0 holds the sentence and column 1 the answer. Next's upper bound is
            // exclusive, so any row can be chosen.
            currentSentence = sentenceList[row, 0];
            currentWord = sentenceList[row, 1];
            //create underscore word 
            underscoreWord = new string(' ', currentWord.Length).Replace(" ", "_ ");

            base.LoadContent();
            }
        #endregion
        #region Updating and Drawing

        public override void Draw(GameTime gameTime)
        {
           //setup spriteBatch
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            // draw background
            spriteBatch.Draw(backgroundTexture, viewportRect, Color.White);
            //draw the sentence and word to guess
            spriteBatch.DrawString(Fonts.HeaderFont, currentSentence, new Vector2(sentenceDrawPoint.X * viewportRect.Width, sentenceDrawPoint.Y * viewportRect.Height), Color.Yellow);
            spriteBatch.DrawString(Fonts.HeaderFont, underscoreWord, new Vector2(wordDrawPoint.X * viewportRect.Width, wordDrawPoint.Y * viewportRect.Height), Color.Yellow);
            //draw score
            spriteBatch.DrawString(Fonts.HeaderFont, "Number of Letters Missed: " + score.ToString(), new Vector2(scoreDrawPoint.X * viewportRect.Width, scoreDrawPoint.Y * viewportRect.Height), Color.Yellow);
            if (gameLost())
            {
                 spriteBatch.DrawString(Fonts.HeaderFont, "You lost! Press shift to exit and try again later", new Vector2(winDrawPoint.X * viewportRect.Width, winDrawPoint.Y * viewportRect.Height), Color.Yellow);
                 success = false;
            }
            //if game has been won
            if (gameWon())
            {
                spriteBatch.DrawString(Fonts.HeaderFont, "You made it through them all! Press shift to exit", new Vector2(winDrawPoint.X * viewportRect.Width, winDrawPoint.Y * viewportRect.Height), Color.Yellow);
                success = true;
            }
            spriteBatch.End();

            base.Draw(gameTime);
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Check if there are any controls pressed. If there are, we check the pressed keys against the word.
        /// </summary>
        public override void HandleInput()
        {

            // The keyboard is read once so that every check in this call sees the same set of
            // keys.
            KeyboardState currentKeyboardState = Keyboard.GetState();
            // input for our back action -> leave minigame
            if (InputManager.IsActionTriggered(InputManager.Action.Back))
            {
                exitGame();
                
            }
            else
            {
                //Get any keys that are currently pressed
                Keys[] keysPressed = currentKeyboardState.GetPressedKeys();
                
                // Every currently pressed key is processed on every call, so a held key is handled
                // again each frame. Revealing is idempotent and misses are deduplicated, so
                // holding a key changes nothing further.
                checkWord(keysPressed);
                //necessary so every screen can properly check themselves at some times
                base.HandleInput();
            }

        }


        /// <summary>
        /// Update the information to be given to the character
        /// </summary>
        public void UpdateOutsideData()
        {
            // score counts the wrong letters, so the game's result is whether the word was found.
            if (gameWon())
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
        /// Checks if the game was won
        /// </summary>
        public bool gameWon()
        {
            // Won once no letter of the word is still hidden, unless the game is already lost.
            bool won = !gameLost() && !underscoreWord.Contains("_");

            if (won)
            {
                Session.RemoveMinigames(minigameEntry);
                Session.miniGameSuccess = true;
            }
            return won;
        }


        /// <summary>
        /// Checks if the game was Lost
        /// </summary>
        public bool gameLost()
        {
            // Lost once six different wrong letters have been typed.
            return score >= 6;
        }

        /// <summary>
        /// Generic method to exit game and go to wherever the last screen was
        /// </summary>
        public void exitGame()
        {
            ExitScreen();
            // The screen is removed first, then the calling screen is told the minigame ended so
            // it can take over again.
            PrevScreen.miniGameEnded();
        }

        /// <summary>
        /// Matches every pressed key against the current word, revealing hits and recording new
        /// misses.
        /// </summary>
        public void checkWord(Keys[] keysPressed)
        {
            //Check each key pressed to see if it is in the current word
            foreach (Keys key in keysPressed)
            {
                bool keyFound = false;
                for (int i = 0; i < currentWord.Length; i++)
                {
                    //check each letter in the word to see if it matches the key
                    char letter = currentWord[i];
                    // Keys names letter keys by their letter ("A", "B"...), so lowering both sides
                    // makes the match case-insensitive. The loop does not stop at the first hit,
                    // so every occurrence of a repeated letter is revealed, keeping the word's own
                    // case.
                    if (letter.ToString().ToLower() == key.ToString().ToLower())
                    {
                        keyFound = true;
                        //letter is part of the word, replace underscore with it
                        char[] newWord = underscoreWord.ToCharArray();
                        // Each letter occupies two characters in underscoreWord (letter or
                        // underscore, then a space), so letter i sits at index 2 * i. In "Latin"
                        // the 't' (i = 2) goes to index 4 of "_ _ _ _ _ ".
                        newWord[i * 2] = letter;
                        // The rebuilt string has the same length as before, so the 2 * i positions
                        // stay valid for later guesses.
                        underscoreWord = "";
                        foreach (Char character in newWord)
                        {
                            underscoreWord += character.ToString();
                        }
                    }
                }
                //If the letter was not found in the word, it was a wrong letter and we add it to the missed, and increase our score
                if (!keyFound)
                {
                    String currentKey = key.ToString();
                    // Only key names of one character count as misses. Longer names such as
                    // "Space", "LeftShift" or "D1" are ignored, so modifier and digit keys never
                    // add to the score.
                    if (currentKey.Length == 1)
                    {
                        char missedLetter = currentKey[0];
                        // A letter already in missed is not added again. This keeps a held or
                        // repeated wrong key from raising the score more than once.
                        if (!missed.Contains(missedLetter))
                        {
                            missed.Add(missedLetter);
                            // The score is always the number of distinct wrong letters, never a
                            // running count.
                            score = missed.Count;
                        }
                        foreach (char character in missed)
                        {
                            // The whole missed list is written to the console each time a wrong
                            // letter key is seen.
                            Console.Write(character);
                        }
                    }
                }
            }

        }

        #endregion

    }
}
