/*
 * Checks what the run's first frame left, as recorded by TestGame whichever test starts the game:
 * the start menu over the map, and the seeded row counts of a freshly created DABD.db.
 */
using Xunit;

namespace MonsterApocalypse.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstFrameShowsStartMenuOverMapAndSeedsDatabase()
        {
            GameWorld world = TestGame.World;

            Assert.Equal(GameWorld.GameState.StartMenu, TestGame.FirstFrameState);
            Assert.Equal(4, TestGame.FirstFrameElements.Count);
            Assert.Equal(3, TestGame.FirstFrameElements.FindAll(e => e is Button).Count);
            // 68 by 25 tiles of 36 pixels each, and every tile is either a collision tile or a
            // floor tile.
            Assert.Equal(68 * 36, world.map.Width);
            Assert.Equal(25 * 36, world.map.Height);
            Assert.Equal(68 * 25, world.map.CollisionTiles.Count + world.map.FloorTiles.Count);
            Assert.Equal(4L, TestGame.Scalar("SELECT COUNT(*) FROM Enemy"));
            Assert.Equal(5L, TestGame.Scalar("SELECT COUNT(*) FROM EnemyWave"));
            Assert.Equal(6L, TestGame.Scalar("SELECT COUNT(*) FROM Spell"));
        }
    }
}
