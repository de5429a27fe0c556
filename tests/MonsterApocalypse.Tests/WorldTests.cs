/*
 * Checks the camera, map generation and the soundtrack on the shared game. The camera test drives
 * its own Camera on the game's viewport with the map's size, to see it follow a point and stop at
 * the edges; the map test feeds Generate a small grid to see tiles sorted and sized.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace MonsterApocalypse.Tests
{
    public class WorldTests
    {
        [Fact]
        public void CameraFollowsThePlayerAndStopsHalfAViewportFromTheEdges()
        {
            GameWorld world = TestGame.World;
            Player player = TestGame.NewGame("WALKER");
            player.Position = new Vector2(1000, 450);
            TestGame.Frames(1);
            Assert.Equal(player.Position, GameWorld.CameraPosition);

            Camera camera = new Camera(world.GraphicsDevice.Viewport);
            camera.Update(player.Position, world.map.Width, world.map.Height);
            Assert.Equal(player.Position, camera.Center);
            camera.Update(new Vector2(10, 10), world.map.Width, world.map.Height);
            // Near the top-left corner the center is clamped to half the viewport, (600, 400).
            Assert.Equal(new Vector2(600, 400), camera.Center);
            camera.Update(new Vector2(2440, 890), world.map.Width, world.map.Height);
            // Near the bottom-right corner the center stops half a viewport inside the 2448 by 900
            // map: (1848, 500).
            Assert.Equal(new Vector2(2448 - 600, 900 - 400), camera.Center);
            // The transform moves the center to the viewport's middle: 600 - 1848 across and 400 -
            // 500 down.
            Assert.Equal(Matrix.CreateTranslation(600 - 1848, 400 - 500, 0), camera.Transform);
        }

        [Fact]
        public void MapGenerateSortsFloorAndCollisionTilesAndSetsItsSize()
        {
            GameWorld world = TestGame.World;
            Map map = new Map();
            // Six cells give three floor and two collision tiles, so one value makes neither; with
            // 10-pixel tiles, 3 columns and 2 rows give a 30 by 20 map.
            map.Generate(new int[,] { { 5, 1, 0 }, { 2, 6, 4 } }, 10);

            Assert.Equal(3, map.FloorTiles.Count);
            Assert.Equal(2, map.CollisionTiles.Count);
            Assert.Equal(new Rectangle(0, 10, 10, 10), map.FloorTiles[0].Rectangle);
            Assert.Equal(new Rectangle(10, 10, 10, 10), map.CollisionTiles[1].Rectangle);
            Assert.Equal(30, map.Width);
            Assert.Equal(20, map.Height);
        }

        [Fact]
        public void SoundtrackPlaysLooped()
        {
            GameWorld world = TestGame.World;

            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.True(MediaPlayer.IsRepeating);
            Assert.Equal("soundtrack", MediaPlayer.Queue.ActiveSong.Name);
        }
    }
}
