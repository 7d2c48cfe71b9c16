/*
 * Adds the minigame's shopkeeper portrait to the dialogue popup and routes the player's choice.
 * The constructor fills the title and welcome text from the map entry before LoadContent wraps
 * them. Ok pushes the minigame screen chosen by the entry's content name, and Back closes this
 * screen. The minigame receives this screen, and reports its outcome back through miniGameEnded.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RolePlayingGameData;

namespace RolePlaying
{
    /// <summary>
    /// The minigame's shopkeeper welcomes the player; Ok plays the minigame, Back leaves.
    /// </summary>
    class MinigameScreen : DialogueScreen
    {
        MapEntry<Minigame> minigameEntry;

        public MinigameScreen(MapEntry<Minigame> minigameEntry)
            : base()
        {
            this.minigameEntry = minigameEntry;
            TitleText = minigameEntry.Content.Name;
            DialogueText = minigameEntry.Content.WelcomeMessage;
        }

        public override void LoadContent()
        {
            Minigame minigame = minigameEntry.Content;
            // The portrait is loaded only on the first visit; later visits reuse the texture
            // stored on the entry's content.
            if (minigame.ShopkeeperTexture == null)
            {
                minigame.ShopkeeperTexture = ScreenManager.Game.Content.Load<Texture2D>(
                    Path.Combine(@"Textures\Characters\Portraits", minigame.ShopkeeperTextureName));
            }
            base.LoadContent();
        }

        public override void HandleInput()
        {
            if (InputManager.IsActionTriggered(InputManager.Action.Ok))
            {
                // The minigame is pushed on top, and this screen stays in the stack underneath it.
                ScreenManager.AddScreen(CreateMinigameScreen());
            }
            else if (InputManager.IsActionTriggered(InputManager.Action.Back))
            {
                ExitScreen();
            }
        }

        /// <summary>
        /// The screen of the minigame that the entry's content name names.
        /// </summary>
        GameScreen CreateMinigameScreen()
        {
            // Any name other than the seven listed, including "Train", opens the train minigame.
            switch (minigameEntry.ContentName)
            {
                case "Breakout":
                    return new BreakoutMinigameScreen(this, minigameEntry);
                case "Catapult":
                    return new CatapultMinigameScreen(this, minigameEntry);
                case "Dinosaur":
                    return new DinosaurMinigameScreen(this, minigameEntry);
                case "Gem":
                    return new GemMinigameScreen(this, minigameEntry);
                case "Hangman":
                    return new HangmanMinigameScreen(this, minigameEntry);
                case "River":
                    return new RiverMinigameScreen(this, minigameEntry);
                case "Space":
                    return new SpaceMinigameScreen(this, minigameEntry);
                default:
                    return new TrainMinigameScreen(this, minigameEntry);
            }
        }

        /// <summary>
        /// Called by the minigame as it closes: shows the outcome, and closes this screen too
        /// once the minigame has left the session.
        /// </summary>
        public void miniGameEnded()
        {
            if (Session.miniGameSuccess)
            {
                Session.Quest.Stage = Quest.QuestStage.RequirementsMet;
            }
            // Once the entry has been taken out of Session.Minigames, this screen closes.
            // Otherwise it stays open, so Ok can start the minigame again.
            if (!Session.Minigames.Contains(minigameEntry))
            {
                ExitScreen();
            }
            // The outcome screen is added whether or not this screen just closed.
            ScreenManager.AddScreen(new AnswerScreen(Session.miniGameSuccess ?
                "You succeeded at " + minigameEntry.Content.Name + "!" :
                "You did not succeed at " + minigameEntry.Content.Name + " this time."));
        }

        public override void Draw(GameTime gameTime)
        {
            // The base class draws the box and text in its own Begin/End, so the portrait goes in
            // a second batch on top.
            base.Draw(gameTime);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            // The portrait's right edge sits 20 pixels left of the box, with its top aligned to
            // the box. For example, with box X 240, a 200-pixel-wide portrait is drawn at X 20.
            spriteBatch.Draw(minigameEntry.Content.ShopkeeperTexture,
                new Vector2(dialogueRect.X - minigameEntry.Content.ShopkeeperTexture.Width - 20, dialogueRect.Y), Color.White);
            spriteBatch.End();
        }
    }
}
