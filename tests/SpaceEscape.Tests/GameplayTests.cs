using Microsoft.Xna.Framework;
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
            gameplay.timer = 1;
            driver.Frames(1);
            Assert.Equal(GameState.Lose, currentGameState);
            Assert.Equal(3600, gameplay.timer);
        }

        [Fact]
        public void FallingIntoAGapLoses()
        {
            driver.StartGame();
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
                course.player.position.Y = 800;
                course.player.velocity.Y = 0;
                course.Update(new GameTime());
            }
            course.player.position.Y = 800;
            course.player.velocity.Y = 0;
            driver.Frames(3);
            Assert.Equal(GameState.Win, currentGameState);
            Assert.NotSame(course, gameplay);
        }

        [Fact]
        public void PlayerLandsOnAPlatformAndStaysOnIt()
        {
            Player player = gameplay.player;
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
            gameplay.timer = 2702;
            Assert.Equal(1, Step());
            Assert.Equal(3, Step());
            gameplay.timer = 901;
            Assert.Equal(5, Step());
        }

        static float Step()
        {
            float before = gameplay.targetPos.X;
            gameplay.Update(new GameTime());
            return before - gameplay.targetPos.X;
        }
    }
}
