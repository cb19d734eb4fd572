/*
 * Drives the menus with real clicks and key presses through the shared driver and checks each
 * screen's change of game state. Every test starts at the menu after the constructor's reset.
 * Clicks use x 960 with each button's y: 450 start, 650 credits and 850 exit on the menu; 750 for
 * the button at 700 on the controls and credits screens; 550 and 750 on the win and lose screens.
 */
using Xunit;
using static Project1.SpaceEscape;

namespace SpaceEscape.Tests
{
    [Collection("Game")]
    public class ScreenTests
    {
        readonly GameDriver driver;

        public ScreenTests(GameDriver driver)
        {
            this.driver = driver;
            driver.Reset();
        }

        [Fact]
        public void StartOpensControlsAndPlayStartsTheGame()
        {
            Assert.Equal(GameState.Menu, currentGameState);
            driver.Click(960, 450);
            Assert.Equal(GameState.Controls, currentGameState);
            driver.Click(960, 750);
            Assert.Equal(GameState.Game, currentGameState);
            // Ten frames in the game state must have taken the timer below its start.
            driver.Frames(10);
            Assert.True(gameplay.timer < 3600);
        }

        [Fact]
        public void CreditsAndBackToTheMenu()
        {
            driver.Click(960, 650);
            Assert.Equal(GameState.Credits, currentGameState);
            driver.Click(960, 750);
            Assert.Equal(GameState.Menu, currentGameState);
        }

        [Fact]
        public void ExitButtonQuits()
        {
            driver.Click(960, 850);
            // Exited is set by the driver's Exiting handler, which also cancels the exit so later
            // tests keep the same game.
            Assert.True(driver.Exited);
        }

        [Fact]
        public void EscQuits()
        {
            driver.StartGame();
            driver.Press("Escape");
            Assert.True(driver.Exited);
        }

        [Fact]
        public void WinScreenPlayAgainAndMenu()
        {
            currentGameState = GameState.Win;
            driver.Click(960, 550);
            Assert.Equal(GameState.Game, currentGameState);
            currentGameState = GameState.Win;
            driver.Click(960, 750);
            Assert.Equal(GameState.Menu, currentGameState);
        }

        [Fact]
        public void LoseScreenMenuRetryKeyAndRetryButton()
        {
            driver.StartGame();
            gameplay.timer = 1;
            driver.Frames(1);
            // A timer of 1 loses on the next frame, and 750 is the lose screen's menu button.
            driver.Click(960, 750);
            Assert.Equal(GameState.Menu, currentGameState);

            driver.StartGame();
            gameplay.timer = 1;
            driver.Frames(1);
            driver.Press("r");
            Assert.Equal(GameState.Game, currentGameState);

            driver.Frames(30);
            gameplay.timer = 1;
            driver.Frames(1);
            driver.Click(960, 550);
            Assert.Equal(GameState.Game, currentGameState);
            // A retried course starts anew: the timer is near full, the player is back at x 50 and
            // the target is still far to the right.
            Assert.True(gameplay.timer > 3500);
            Assert.Equal(50, gameplay.player.position.X);
            Assert.True(gameplay.targetPos.X > 11000);
        }
    }
}
