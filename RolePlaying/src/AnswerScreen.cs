using Microsoft.Xna.Framework;

namespace RolePlaying
{
    /// <summary>
    /// This screen shows the result of an answer.
    /// </summary>
    class AnswerScreen : DialogueScreen
    {
        /// <summary>
        /// Shows the given text under the fixed title "Result".
        /// </summary>
        public AnswerScreen(string answerString)
            : base()
        {
            DialogueText = answerString;
            TitleText = "Result";
        }
    }
}
