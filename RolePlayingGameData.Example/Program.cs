using System;
using Microsoft.Xna.Framework;
using RolePlayingGameData;

namespace RolePlayingGameData.Example
{
    /// <summary>
    /// Loads a painting and the time machine controller from the game's built content and prints
    /// what they hold. A texture needs a graphics device, so this is a game that runs one frame.
    /// </summary>
    class Program : Game
    {
        public Program()
        {
            new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            Painting painting = Content.Load<Painting>(@"Paintings\RiverCrossing");
            Console.WriteLine("Painting: " + painting.Name + " - " + painting.PictureInfo);
            Console.WriteLine("Picture: " + painting.PictureTextureName + ", " +
                painting.PictureTexture.Width + " x " + painting.PictureTexture.Height);
            TMController tmController = Content.Load<TMController>(@"Gear\TMController");
            Console.WriteLine("Gear: " + tmController.Name);
        }

        static void Main()
        {
            using (Program program = new Program())
            {
                program.RunOneFrame();
            }
        }
    }
}
