namespace RolePlaying
{
    static class Program
    {
        /// <summary>
        /// Runs the game; the arguments name the entries to encounter, in order.
        /// </summary>
        static void Main(string[] args)
        {
            using (RolePlayingGame game = new RolePlayingGame(args))
            {
                game.Run();
            }
        }
    }
}
