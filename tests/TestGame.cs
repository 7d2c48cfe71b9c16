using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using RolePlaying;
using Xunit;

// One game at a time: each test opens its own window.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RolePlaying.Tests
{
    /// <summary>
    /// Runs RolePlayingGame a frame at a time in a real window (under Xvfb), with the keys that a
    /// test holds down, and its save file in a folder of its own.
    /// </summary>
    sealed class TestGame : IDisposable
    {
        static readonly MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);

        public readonly RolePlayingGame Game;
        public readonly ScreenManager ScreenManager;

        public TestGame(params string[] encounterNames)
            : this(encounterNames, NewSaveFolder())
        {
        }

        /// <summary>
        /// A game that keeps its save file in the given folder.
        /// </summary>
        public TestGame(string[] encounterNames, string saveFolder)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saveFolder);
            Hold();
            Game = new RolePlayingGame(encounterNames);
            Game.RunOneFrame();
            ScreenManager = Game.Components.OfType<ScreenManager>().Single();
        }

        /// <summary>
        /// A new folder for the user's local application data.
        /// </summary>
        public static string NewSaveFolder()
        {
            return Path.Combine(Path.GetTempPath(), "RolePlayingTests", Guid.NewGuid().ToString());
        }

        public static void Hold(params Keys[] keys)
        {
            setKeys.Invoke(null, new object[] { new List<Keys>(keys) });
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Game.RunOneFrame();
            }
        }

        /// <summary>
        /// Presses the keys for one frame and releases them for the next.
        /// </summary>
        public void Press(params Keys[] keys)
        {
            Hold(keys);
            Frames(1);
            Hold();
            Frames(1);
        }

        /// <summary>
        /// Starts the minigame whose welcome dialogue is on top.
        /// </summary>
        public T Open<T>() where T : GameScreen
        {
            Press(Keys.Enter);
            return Assert.IsType<T>(Top);
        }

        /// <summary>
        /// Waits, ten seconds at the most, while the minigame's own timers are at work.
        /// </summary>
        public static void WaitWhile(Func<bool> condition)
        {
            for (int wait = 0; wait < 100 && condition(); wait++)
            {
                Thread.Sleep(100);
            }
        }

        public static bool InSession(string contentName)
        {
            return Session.Minigames.Exists(entry => entry.ContentName == contentName);
        }

        public GameScreen[] Screens
        {
            get { return ScreenManager.GetScreens(); }
        }

        public GameScreen Top
        {
            get { return Screens.Last(); }
        }

        /// <summary>
        /// Whether the game has asked its window to close.
        /// </summary>
        public bool Exited
        {
            get
            {
                object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
                return (int)platform.GetType().GetField("_isExiting", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(platform) > 0;
            }
        }

        public static T Get<T>(object target, string field)
        {
            return (T)FieldOf(target, field).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            FieldOf(target, field).SetValue(target, value);
        }

        static FieldInfo FieldOf(object target, string field)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (info != null)
                {
                    return info;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public void Dispose()
        {
            Hold();
            Game.Dispose();
        }
    }
}
