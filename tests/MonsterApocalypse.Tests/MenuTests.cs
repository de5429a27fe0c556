/*
 * Clicks through the start and pause menus with real mouse events from TestGame.Click, checking
 * after each click which game state is set and how many elements or buttons the screen built.
 * Coordinates are relative to the game window: (600, 660) is Back on the leaderboard and
 * instructions screens, and y values 300, 400 and 500 hit the menu buttons in order.
 */
using Xunit;

namespace MonsterApocalypse.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartMenuButtonsOpenTheirScreensAndBackReturnsToTheStartMenu()
        {
            GameWorld world = TestGame.World;
            // Ending a fresh game lands on the leaderboard, a fixed starting point however earlier
            // tests left the game; one frame lets that screen build its two elements.
            TestGame.NewGame("MENUS").EndOfGame();
            TestGame.Frames(1);
            Assert.Equal(GameWorld.GameState.Leaderboard, GameWorld.gameState);
            Assert.Equal(2, world.UIElements.Count);

            TestGame.Click(600, 660);
            Assert.Equal(GameWorld.GameState.StartMenu, GameWorld.gameState);
            Assert.Equal(3, world.UIElements.FindAll(e => e is Button).Count);

            TestGame.Click(600, 400);
            Assert.Equal(GameWorld.GameState.Instructions, GameWorld.gameState);
            Assert.Equal(2, world.UIElements.Count);
            TestGame.Click(600, 660);
            Assert.Equal(GameWorld.GameState.StartMenu, GameWorld.gameState);

            TestGame.Click(600, 500);
            Assert.Equal(GameWorld.GameState.Leaderboard, GameWorld.gameState);
            TestGame.Click(600, 660);
            Assert.Equal(GameWorld.GameState.StartMenu, GameWorld.gameState);

            // A leftover name, so the check below shows that opening the name screen clears it.
            SubmitUser.Name = "OLD";
            TestGame.Click(600, 300);
            Assert.Equal(GameWorld.GameState.EnterScreen, GameWorld.gameState);
            Assert.Equal(string.Empty, SubmitUser.Name);
            Assert.Single(world.UIElements.FindAll(e => e is Button));
        }

        [Fact]
        public void PauseMenuSetsPausedBackReturnsToItAndResumeReturnsToPlay()
        {
            GameWorld world = TestGame.World;
            TestGame.NewGame("PAUSER");
            // What P does during play.
            GameWorld.gameState = GameWorld.GameState.PauseMenu;
            TestGame.Frames(1);
            Assert.True(Menu.isPaused);
            Assert.Equal(3, world.UIElements.FindAll(e => e is Button).Count);

            // Back from a leaderboard opened while paused is expected to return to the pause menu,
            // not the start menu.
            TestGame.Click(600, 500);
            Assert.Equal(GameWorld.GameState.Leaderboard, GameWorld.gameState);
            TestGame.Click(600, 660);
            Assert.Equal(GameWorld.GameState.PauseMenu, GameWorld.gameState);

            // Resume should clear isPaused and rebuild the in-game interface, whose six buttons
            // differ from the menu's three.
            TestGame.Click(600, 300);
            Assert.Equal(GameWorld.GameState.InGame, GameWorld.gameState);
            Assert.False(Menu.isPaused);
            Assert.Equal(6, world.UIElements.FindAll(e => e is Button).Count);
        }
    }
}
