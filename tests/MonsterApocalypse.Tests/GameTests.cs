using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MonsterApocalypse.Tests
{
    /// <summary>
    /// The one game of the test run: a fresh DABD.db, then the real GameWorld after its first frame.
    /// </summary>
    public static class TestGame
    {
        static readonly Lazy<GameWorld> game = new Lazy<GameWorld>(() =>
        {
            File.Delete("DABD.db");
            GameWorld world = GameWorld.GetInstance;
            world.RunOneFrame();
            return world;
        });

        public static GameWorld World => game.Value;

        public static long Count(string sql)
        {
            using (SQLiteConnection con = new SQLiteConnection(DatabaseConnection.CONNECTIONSTRING))
            {
                con.Open();
                return (long)new SQLiteCommand(sql, con).ExecuteScalar();
            }
        }
    }

    public class StartTests
    {
        [Fact]
        public void FirstFrameShowsStartMenuOverMapAndSeedsDatabase()
        {
            GameWorld world = TestGame.World;

            Assert.Equal(GameWorld.GameState.StartMenu, GameWorld.gameState);
            Assert.Equal(4, world.UIElements.Count);
            Assert.Equal(3, world.UIElements.FindAll(e => e is Button).Count);
            Assert.Equal(68 * 36, world.map.Width);
            Assert.Equal(25 * 36, world.map.Height);
            Assert.Equal(68 * 25, world.map.CollisionTiles.Count + world.map.FloorTiles.Count);
            Assert.Equal(4, TestGame.Count("SELECT COUNT(*) FROM Enemy"));
            Assert.Equal(5, TestGame.Count("SELECT COUNT(*) FROM EnemyWave"));
            Assert.Equal(6, TestGame.Count("SELECT COUNT(*) FROM Spell"));
        }
    }
}
