/*
 * Shows a popup box with a title and some text. LoadContent loads the background and wraps the
 * dialogue text once, into lines that fit inside the box's margins. Draw then renders the title in
 * yellow and each wrapped line below it in white, one header-font line spacing apart. Because
 * wrapping happens only in LoadContent, changing DialogueText after that does not change the drawn
 * lines. Ok or Back closes the screen.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RolePlaying
{
    /// <summary>
    /// A popup box with a title and a text wrapped to the box's width; Ok or Back closes it.
    /// </summary>
    class DialogueScreen : GameScreen
    {
        string titleText = "";
        public string TitleText
        {
            get { return titleText; }
            set { titleText = value; }
        }

        string dialogueText = "";
        public string DialogueText
        {
            get { return dialogueText; }
            set { dialogueText = value; }
        }

        /// <summary>
        /// Protected so that derived screens can place their own drawings relative to the box.
        /// </summary>
        protected Rectangle dialogueRect = new Rectangle(240, 180, 800, 360);
        /// <summary>
        /// This is the padding on every side, so the wrap width is 800 - 2 * 30 = 740 pixels.
        /// </summary>
        const int margin = 30;
        Texture2D backgroundTexture;
        List<string> dialogueLines;

        public DialogueScreen()
        {
            IsPopup = true;
        }

        public override void LoadContent()
        {
            backgroundTexture = ScreenManager.Game.Content.Load<Texture2D>(@"Textures\GameScreens\Dialogue");
            // Needs Fonts.HeaderFont already loaded, and needs the text set before this runs, as
            // derived constructors do.
            dialogueLines = WrapText(dialogueText, dialogueRect.Width - 2 * margin);
        }

        public override void HandleInput()
        {
            if (InputManager.IsActionTriggered(InputManager.Action.Ok) ||
                InputManager.IsActionTriggered(InputManager.Action.Back))
            {
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            spriteBatch.Draw(backgroundTexture, dialogueRect, Color.White);
            Vector2 position = new Vector2(dialogueRect.X + margin, dialogueRect.Y + margin);
            spriteBatch.DrawString(Fonts.HeaderFont, titleText, position, Color.Yellow);
            foreach (string line in dialogueLines)
            {
                // The spacing is added before each line, so the first wrapped line sits one line
                // below the title.
                position.Y += Fonts.HeaderFont.LineSpacing;
                spriteBatch.DrawString(Fonts.HeaderFont, line, position, Color.White);
            }
            spriteBatch.End();
        }

        /// <summary>
        /// Breaks the text into lines at spaces, each no wider than the given width.
        /// </summary>
        static List<string> WrapText(string text, float width)
        {
            List<string> lines = new List<string>();
            string line = "";
            // Consecutive spaces give empty words, and each adds an extra space to the current
            // line.
            foreach (string word in text.Split(' '))
            {
                string longer = line.Length == 0 ? word : line + " " + word;
                // Example: with width 740, if the line plus the next word measures 760, the line
                // is stored and the word starts a new line. The Length check keeps an over-wide
                // first word on its own line without first storing an empty line.
                if (line.Length > 0 && Fonts.HeaderFont.MeasureString(longer).X > width)
                {
                    lines.Add(line);
                    longer = word;
                }
                line = longer;
            }
            // The last line is always added, so empty text yields one empty line.
            lines.Add(line);
            return lines;
        }
    }
}
