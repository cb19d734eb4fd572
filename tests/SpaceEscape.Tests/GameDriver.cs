using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace SpaceEscape.Tests
{
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameDriver> { }

    // One game for the whole run (MonoGame's sound system starts once a process), on xunit's one thread.
    // It runs frame by frame as Game.Run does (show the window after Initialize, then pump the window's
    // events and tick), on the Xvfb display of the test command; the mouse and keys are pressed there
    // with xdotool. An exit is recorded and cancelled, so that the one game goes on.
    public sealed class GameDriver : IDisposable
    {
        public readonly Project1.SpaceEscape Game = new Project1.SpaceEscape();
        public bool Exited;
        readonly object platform;
        readonly MethodInfo pumpEvents;

        /// <summary>
        /// Exiting is hooked before the first frame, so an exit raised in any frame is cancelled.
        /// </summary>
        public GameDriver()
        {
            Game.Exiting += (sender, args) =>
            {
                Exited = true;
                args.Cancel = true;
            };
            // These MonoGame internals are found by name. If either name is absent, GetField or
            // GetMethod returns null and construction throws.
            platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
            pumpEvents = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
            Frames(1);
            SDL_ShowWindow(Game.Window.Handle);
        }

        [DllImport("libSDL2-2.0.so.0")]
        static extern void SDL_ShowWindow(IntPtr window);

        /// <summary>
        /// The state is set to Menu before RestartGame, and Exited is cleared. Every test then
        /// starts at the menu, whatever the previous test left behind.
        /// </summary>
        public void Reset()
        {
            Project1.SpaceEscape.currentGameState = Project1.SpaceEscape.GameState.Menu;
            Game.RestartGame();
            Exited = false;
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                pumpEvents.Invoke(platform, null);
                Game.RunOneFrame();
            }
        }

        public void Click(int x, int y)
        {
            Rectangle window = Game.Window.ClientBounds;
            // x and y are client coordinates. The window offset converts them to the screen
            // coordinates xdotool expects.
            Xdotool($"mousemove {window.X + x} {window.Y + y} mousedown 1");
            // Two frames with the button down let Update read it as pressed. Two frames after the
            // release make the next click start from a released button.
            Frames(2);
            Xdotool("mouseup 1");
            Frames(2);
        }

        public void Press(string key)
        {
            Xdotool($"keydown {key}");
            Frames(3);
            Xdotool($"keyup {key}");
            Frames(2);
        }

        public void StartGame()
        {
            // Start on the menu opens Controls, then Play on that screen starts the game.
            Click(960, 450);
            Click(960, 750);
            Assert.Equal(Project1.SpaceEscape.GameState.Game, Project1.SpaceEscape.currentGameState);
        }

        static void Xdotool(string arguments)
        {
            using Process process = Process.Start("xdotool", arguments);
            process.WaitForExit();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
