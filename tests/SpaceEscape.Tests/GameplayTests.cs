/*
 * Checks the course rules through the shared game driver: losing on time or by falling, winning at
 * the target, landing, scroll speed steps, and where sprites are drawn. The constructor resets the
 * driver before every test, so each test starts at the menu with a restarted game. gameplay and
 * currentGameState are the game's statics. Some tests run whole frames through the driver; others
 * call the course's Update directly, which runs only the course's own step.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Project1;
using Xunit;
using static Project1.SpaceEscape;

namespace SpaceEscape.Tests
{
    [Collection("Game")]
    public class GameplayTests
    {
        readonly GameDriver driver;

        public GameplayTests(GameDriver driver)
        {
            this.driver = driver;
            driver.Reset();
        }

        [Fact]
        public void TimerRunningOutLoses()
        {
            driver.StartGame();
            // A timer of 1 reaches 0 on the next frame; the test also expects a fresh course with
            // the full 3600 afterwards.
            gameplay.timer = 1;
            driver.Frames(1);
            Assert.Equal(GameState.Lose, currentGameState);
            Assert.Equal(3600, gameplay.timer);
        }

        [Fact]
        public void FallingIntoAGapLoses()
        {
            driver.StartGame();
            // 1250 lies in the first gap, between the first platform's end at 1200 and the
            // second's start at 1400. Up to 300 frames are run, stopping at the first change of
            // state.
            gameplay.player.position.X = 1250;
            for (int i = 0; i < 300 && currentGameState == GameState.Game; i++)
            {
                driver.Frames(1);
            }
            Assert.Equal(GameState.Lose, currentGameState);
        }

        [Fact]
        public void ReachingTheTargetWins()
        {
            driver.StartGame();
            Gameplay course = gameplay;
            course.player.position.X = 1870;
            // The course scrolls frame by frame without drawing; holding the player at the platforms'
            // height stands in for the jumps over the gaps.
            for (int i = 0; i < 4000 && course.targetPos.X > 1880; i++)
            {
                // Pinning Y at 800 with no vertical speed keeps the feet on the platform top at
                // 900, so the landing check holds the player each step until the target's left
                // edge reaches 1880.
                course.player.position.Y = 800;
                course.player.velocity.Y = 0;
                course.Update(new GameTime());
            }
            course.player.position.Y = 800;
            course.player.velocity.Y = 0;
            // Three real frames let the game see the player at the target; a different gameplay
            // object afterwards shows the course was rebuilt on winning.
            driver.Frames(3);
            Assert.Equal(GameState.Win, currentGameState);
            Assert.NotSame(course, gameplay);
        }

        [Fact]
        public void PlayerLandsOnAPlatformAndStaysOnIt()
        {
            Player player = gameplay.player;
            // Starts 100 above the first platform's top, inside its 0 to 1200 span; the extra
            // update after landing shows the player stays put.
            player.position = new Vector2(100, 700);
            player.isOnGround = false;
            player.isJumping = true;
            for (int i = 0; i < 60 && !player.isOnGround; i++)
            {
                gameplay.Update(new GameTime());
            }
            gameplay.Update(new GameTime());
            Assert.True(player.isOnGround);
            Assert.Equal(800, player.position.Y);
        }

        [Fact]
        public void ScrollSpeedsUpAt2700And900()
        {
            // Update decrements the timer before anything moves, so 2702 gives a step at 2701 (1
            // pixel) and then one at 2700 (3), and 901 gives a step at 900 (5).
            gameplay.timer = 2702;
            Assert.Equal(1, Step());
            Assert.Equal(3, Step());
            gameplay.timer = 901;
            Assert.Equal(5, Step());
        }

        [Fact]
        public void PlatformsAndTargetAreDrawnFromTheCornerOfTheirArt()
        {
            // The art is one colour, so the test marks a texture's top left texel and looks for it at
            // the top left corner of a scrolled platform and of the target.
            GraphicsDevice device = driver.Game.GraphicsDevice;
            using var marked = new Texture2D(device, 64, 40);
            var texels = new Color[64 * 40];
            Array.Fill(texels, Color.White);
            texels[0] = Color.Red;
            marked.SetData(texels);
            var platform = ((List<Sprites>)Field("platforms"))[1];
            var target = (Sprites)Field("target");
            currentGameState = GameState.Game;
            // Five frames run in the game state before the textures are swapped, so platform 1 has
            // moved from where it was built.
            driver.Frames(5);
            platform.texture = marked;
            target.texture = marked;
            target.position = new Vector2(1000, 300);

            using var frame = new RenderTarget2D(device, 1920, 1080);
            device.SetRenderTarget(frame);
            // Calls the game's protected Draw by reflection into the 1920 by 1080 target, then
            // reads back each sprite's position, which must hold the red top-left texel.
            typeof(Game).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(driver.Game, new object[] { new GameTime() });
            device.SetRenderTarget(null);
            Assert.Equal(Color.Red, Pixel(frame, platform.position));
            Assert.Equal(Color.Red, Pixel(frame, target.position));
        }

        static object Field(string name)
        {
            return typeof(Gameplay).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gameplay);
        }

        static Color Pixel(RenderTarget2D frame, Vector2 position)
        {
            var pixel = new Color[1];
            // Reads one pixel of mip level 0 at the position truncated to whole pixels.
            frame.GetData(0, new Rectangle((int)position.X, (int)position.Y, 1, 1), pixel, 0, 1);
            return pixel[0];
        }

        static float Step()
        {
            float before = gameplay.targetPos.X;
            gameplay.Update(new GameTime());
            // How far the target moved left in one update; positive for leftward movement.
            return before - gameplay.targetPos.X;
        }
    }
}
