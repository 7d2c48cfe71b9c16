using Microsoft.Xna.Framework.Input;

namespace RolePlaying
{
    /// <summary>
    /// Maps the game's actions to keyboard keys; Update reads the keyboard once a frame.
    /// </summary>
    static class InputManager
    {
        public enum Action
        {
            Ok,
            Back,
            MoveCharacterUp,
            MoveCharacterDown,
            MoveCharacterLeft,
            MoveCharacterRight,
            MiniGameAction,
            MinigameMoveLeft,
            MinigameMoveRight
        }

        /// <summary>
        /// The keys of each action, in the order of the Action enum.
        /// </summary>
        static readonly Keys[][] actionKeys =
        {
            new Keys[] { Keys.Enter },
            new Keys[] { Keys.Escape, Keys.LeftShift, Keys.RightShift },
            new Keys[] { Keys.Up },
            new Keys[] { Keys.Down },
            new Keys[] { Keys.Left },
            new Keys[] { Keys.Right },
            new Keys[] { Keys.Space },
            new Keys[] { Keys.A },
            new Keys[] { Keys.D }
        };

        static KeyboardState currentKeyboardState;
        static KeyboardState previousKeyboardState;

        public static void Update()
        {
            previousKeyboardState = currentKeyboardState;
            currentKeyboardState = Keyboard.GetState();
        }

        /// <summary>
        /// True while a key of the action is down.
        /// </summary>
        public static bool IsActionPressed(Action action)
        {
            foreach (Keys key in actionKeys[(int)action])
            {
                if (currentKeyboardState.IsKeyDown(key))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True on the frame a key of the action goes down.
        /// </summary>
        public static bool IsActionTriggered(Action action)
        {
            foreach (Keys key in actionKeys[(int)action])
            {
                if (currentKeyboardState.IsKeyDown(key) && previousKeyboardState.IsKeyUp(key))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
