/*
 * Tests name entry, the leaderboard and the two ways a game ends, checking in-memory state and
 * rows of DABD.db read through TestGame.Scalar. Keys go straight to SubmitUser.OnKeyDown, and
 * frames then let GameWorld act on the resulting state. Both end-of-game cases share AssertEnded,
 * which expects the leaderboard state, waveId reset to 0, the player gone from the world and their
 * final point and gold saved.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace MonsterApocalypse.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void NameEntryEditsCapsAndSubmitsOnlyANonEmptyName()
        {
            GameWorld world = TestGame.World;
            SubmitUser screen = world._EnterNameScreen;
            world._Menu.Start();
            TestGame.Frames(1);
            // The row count before any submit, to show that Enter on an empty name adds no player.
            object players = TestGame.Scalar("SELECT COUNT(*) FROM Player");

            screen.OnKeyDown(Keys.Enter);
            TestGame.Frames(1);
            Assert.Equal(GameWorld.GameState.EnterScreen, GameWorld.gameState);
            Assert.Equal(players, TestGame.Scalar("SELECT COUNT(*) FROM Player"));

            // Expected to yield "N E": O is typed and then erased by Back, while LeftShift and Up
            // add nothing.
            foreach (Keys key in new[] { Keys.N, Keys.Space, Keys.O, Keys.LeftShift, Keys.Up, Keys.Back, Keys.E })
            {
                screen.OnKeyDown(key);
            }
            Assert.Equal("N E", SubmitUser.Name);
            // Twenty more W presses but only 14 kept: with "N E" at 3 characters, the name caps at
            // 17.
            for (int i = 0; i < 20; i++)
            {
                screen.OnKeyDown(Keys.W);
            }
            Assert.Equal("N E" + new string('W', 14), SubmitUser.Name);

            screen.OnKeyDown(Keys.Enter);
            Player player = world._Player;
            Assert.Equal(GameWorld.GameState.InGame, GameWorld.gameState);
            Assert.Equal(SubmitUser.Name, player.Name);
            Assert.Contains(player, world.gameObjects);
            // The new row should hold 0 gold, 105 health, 200 speed and 0 points, joined by
            // SQLite's || into one string.
            Assert.Equal("0,105,200,0", TestGame.Scalar("SELECT Gold || ',' || Health || ',' || Speed || ',' || Point FROM Player WHERE Id = @p0", player.Id));
            Assert.Equal("Spells/Standard Orb", SpellFactory.GetInstance.currentSpell.Name);
        }

        [Fact]
        public void LeaderboardListsNameAndPointHighestFirst()
        {
            GameWorld world = TestGame.World;
            // 2000000000 is near int's maximum and should rank first.
            foreach ((string name, int point) in new[] { ("RUNNERUP", 1), ("CHAMPION", 2000000000) })
            {
                TestGame.Scalar("INSERT INTO Player (Name, Gold, Health, Speed, Point) VALUES (@p0, 0, 105, 200, @p1)", name, point);
            }
            GameWorld.gameState = GameWorld.GameState.Leaderboard;
            world.GameStates();

            Assert.Equal("CHAMPION - 2000000000", Leaderboard.Scores[0]);
            // Each entry is "name - point"; splitting on the last " - " still works for a name
            // that contains one.
            long[] points = Leaderboard.Scores.Select(s => long.Parse(s.Substring(s.LastIndexOf(" - ") + 3))).ToArray();
            Assert.Equal(points.OrderByDescending(p => p), points);
            // SQLite returns COUNT(*) as a long, hence the cast; one entry is expected per player
            // row.
            Assert.Equal(TestGame.Scalar("SELECT COUNT(*) FROM Player"), (long)points.Length);
        }

        [Fact]
        public void DeathInPlayAndTheFifthWaveClearedEachEndTheGame()
        {
            GameWorld world = TestGame.World;
            Player fallen = TestGame.NewGame("FALLEN");
            // A mid-game wave, so the later waveId of 0 shows that the end reset it.
            EnemyFactory.waveId = 2;
            fallen.Point = 40;
            fallen.Gold = 70;
            // Onto the map's collision border.
            fallen.Position = new Vector2(0, 400);
            TestGame.Frames(4);
            AssertEnded(world, fallen, "40,70");

            Player victor = TestGame.NewGame("VICTOR");
            // Wave five with no enemies left counts as won, and two frames should end the game as
            // death does.
            EnemyFactory.waveId = 5;
            EnemyFactory.EnemyCounter = 0;
            victor.Point = 55;
            victor.Gold = 66;
            TestGame.Frames(2);
            AssertEnded(world, victor, "55,66");
        }

        static void AssertEnded(GameWorld world, Player player, string pointAndGold)
        {
            Assert.Equal(GameWorld.GameState.Leaderboard, GameWorld.gameState);
            Assert.Equal(0, EnemyFactory.waveId);
            Assert.DoesNotContain(player, world.gameObjects);
            Assert.Equal(pointAndGold, TestGame.Scalar("SELECT Point || ',' || Gold FROM Player WHERE Id = @p0", player.Id));
            Assert.Contains(player.Name + " - " + player.Point, Leaderboard.Scores);
        }
    }
}
