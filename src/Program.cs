/*
 * Starts the game by creating a 1280 by 720 engine and running LittleRacersGame in it.
 */
namespace LittleRacers
{
    using Barrage.Global;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            Engine engine = new Engine(1280, 720);
            engine.Run(new LittleRacersGame());
        }
    }
}
