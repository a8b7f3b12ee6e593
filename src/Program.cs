namespace Galaxxor
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (GalaxxorGame game = new GalaxxorGame())
            {
                game.Run();
            }
        }
    }
#endif
}
