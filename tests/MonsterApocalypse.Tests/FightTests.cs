/*
 * Drives the shared test game through enemy waves and one fight, stepping frames with
 * TestGame.Frames and reading the static counters EnemyFactory.waveId and
 * EnemyFactory.EnemyCounter, which keep their values from test to test in the one GameWorld. Each
 * test calls TestGame.NewGame first, so earlier play is ended before its own setup. The wave test
 * checks what EnemyWave sets at once and what arrives over later frames. The fight test places one
 * enemy beside the player and follows it from contact damage through a spell hit and death on a
 * border tile to the coin it drops.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace MonsterApocalypse.Tests
{
    public class FightTests
    {
        [Fact]
        public void WaveOneSpawnsFiveSkeletonsOneByOneAndNoWaveFollowsTheFifth()
        {
            GameWorld world = TestGame.World;
            TestGame.NewGame("WAVER");
            // RunOneFrame does not run MonoGame's queue of GL work from other threads, which the
            // spawn threads' first load of this texture waits on; loaded here, they find it cached.
            world.Content.Load<Texture2D>("Enemy/Skeleton/Down/Skeleton (0)");
            // Expected to set the wave number and enemy count at once, while the enemies
            // themselves only appear over later frames, as the loop below waits for them.
            EnemyFactory.GetInstance.EnemyWave();
            Assert.Equal(1, EnemyFactory.waveId);
            Assert.Equal(5, EnemyFactory.EnemyCounter);

            // Paused, so no spawned enemy dies on the map's border while the others come.
            GameWorld.gameState = GameWorld.GameState.PauseMenu;
            Stopwatch clock = Stopwatch.StartNew();
            // The 40-second cap keeps a stalled spawn from hanging the run; the count check after
            // the loop then fails instead.
            while (world.gameObjects.OfType<Enemy>().Count() < 5 && clock.Elapsed < TimeSpan.FromSeconds(40))
            {
                TestGame.Frames(1);
            }
            Enemy[] enemies = world.gameObjects.OfType<Enemy>().ToArray();
            Assert.Equal(5, enemies.Length);
            // Name, gold and points are joined into one string so a single equality checks all
            // three on each enemy.
            Assert.All(enemies, e => Assert.Equal("Skeleton/100/30", $"{e.name}/{e.GoldOnKill}/{e.PointOnKill}"));
            // A lower bound: five enemies arriving in under 2.5 seconds would mean they did not
            // come one by one.
            Assert.True(clock.Elapsed >= TimeSpan.FromSeconds(2.5), $"five spawns took {clock.Elapsed}");

            // Poses as the fifth wave with three enemies left, so EnemyWave should only raise
            // waveId to 6, keep the count at 3 and add no enemy over 30 frames.
            EnemyFactory.waveId = 5;
            EnemyFactory.EnemyCounter = 3;
            EnemyFactory.GetInstance.EnemyWave();
            TestGame.Frames(30);
            Assert.Equal(6, EnemyFactory.waveId);
            Assert.Equal(3, EnemyFactory.EnemyCounter);
            Assert.Equal(5, world.gameObjects.OfType<Enemy>().Count());
        }

        [Fact]
        public void EnemyHurtsPlayerOnceASecondTakesSpellsDiesOnTilesAndDropsGold()
        {
            GameWorld world = TestGame.World;
            Player player = TestGame.NewGame("FIGHTER");
            // Counts this hand-made enemy, so its death later is expected to bring the counter to
            // 0.
            EnemyFactory.EnemyCounter = 1;
            Enemy enemy = new Enemy("Enemy/Skeleton/Down/Skeleton (0)", player.Position + new Vector2(10, 0), 22, 20, 5, 100, 30, world.Content, 6f);
            enemy.name = "Skeleton";
            world.AddObject(enemy);

            Stopwatch clock = Stopwatch.StartNew();
            // Runs for 2.5 seconds of wall-clock time rather than a fixed number of frames, since
            // hits are expected once a second.
            while (clock.Elapsed < TimeSpan.FromSeconds(2.5))
            {
                TestGame.Frames(1);
            }
            // Health starts at 105 and each hit counts as 5, so 2 to 4 hits allows for when the
            // first one lands; for example, health 90 gives (105 - 90) / 5 = 3.
            Assert.InRange((105 - player.Health) / 5, 2, 4);

            // Started on the enemy's position so it hits within three frames.
            Spell spell = SpellFactory.GetInstance.Create(new Vector2(1, 0), enemy.Position);
            world.AddObject(spell);
            TestGame.Frames(3);
            Assert.Equal(15, enemy.Health);
            Assert.DoesNotContain(spell, world.gameObjects);

            // (0, 400) is on the map's collision border, where the enemy should die, lowering the
            // counter to 0, giving 30 points and leaving one ItemDrop.
            enemy.Position = new Vector2(0, 400);
            TestGame.Frames(4);
            Assert.DoesNotContain(enemy, world.gameObjects);
            Assert.Equal(0, EnemyFactory.EnemyCounter);
            Assert.Equal(30, player.Point);

            // Single also asserts that exactly one drop exists; moved onto the player, it should
            // add 100 gold and leave the world.
            ItemDrop coin = world.gameObjects.OfType<ItemDrop>().Single();
            coin.Position = player.Position;
            TestGame.Frames(2);
            Assert.Equal(100, player.Gold);
            Assert.DoesNotContain(coin, world.gameObjects);
        }
    }
}
