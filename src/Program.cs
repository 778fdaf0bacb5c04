/*
 * Creates the game, runs its loop until exit, then disposes it.
 */
namespace WindowsGame3
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (var game = new Game1())
                game.Run();
        }
    }
}
