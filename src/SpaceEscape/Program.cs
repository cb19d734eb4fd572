/*
 * Entry point: builds the SpaceEscape game, runs it, then disposes it.
 */
using System;

namespace Project1
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            using (var game = new SpaceEscape())
                game.Run();
        }
    }
}
