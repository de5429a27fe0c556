/*
 * Tests the spell factory and the shop on the shared game: a created spell copies the current
 * spell's stats and moves along its direction, the Standard Orb is owned from the start, switching
 * needs an owned spell, and buying needs enough gold. Purchases are checked in three places: the
 * player's gold, the PlayerId column of the Spell table, and the static lists Shop.Spells,
 * Shop.ShopText and Player.Spells.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace MonsterApocalypse.Tests
{
    public class SpellTests
    {
        [Fact]
        public void CreatedSpellCarriesTheCurrentSpellAndMovesAlongItsDirection()
        {
            TestGame.NewGame("SHOOTER");
            Spell current = SpellFactory.GetInstance.currentSpell;

            // With direction (0, -3) over 0.5 seconds, the spell is expected to move Speed / 2
            // straight up, so the direction's length of 3 does not scale the distance.
            Spell shot = SpellFactory.GetInstance.Create(new Vector2(0, -3), new Vector2(400, 300));
            shot.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.5)));

            // All five stats are joined into one string so one equality checks every field.
            Assert.Equal($"{current.Name}/{current.Type}/{current.Damage}/{current.Speed}/{current.Firerate}", $"{shot.Name}/{shot.Type}/{shot.Damage}/{shot.Speed}/{shot.Firerate}");
            Assert.Equal(new Vector2(400, 300 - current.Speed / 2), shot.Position);
        }

        [Fact]
        public void StandardOrbIsOwnedAndHeldSoItsButtonSwitchesBackFromABoughtSpell()
        {
            GameWorld world = TestGame.World;
            Player player = TestGame.NewGame("SWITCHER");
            Spell standard = SpellFactory.GetInstance.currentSpell;
            Assert.Contains(standard, Player.Spells);
            Assert.Equal((object)player.Id, TestGame.Scalar("SELECT PlayerId FROM Spell WHERE Name = @p0", "Standard Orb"));

            // Arcane Orb is not owned yet, so the switch should leave the current spell as it was.
            SpellFactory.GetInstance.SwitchSpell("Arcane Orb");
            Assert.Same(standard, SpellFactory.GetInstance.currentSpell);

            // Exactly the Arcane Orb's price of 200.
            player.Gold = 200;
            world._Shop.GetShop();
            world._Shop.Buy(Shop.Spells.Single(s => s.Name == "Spells/Arcane Orb"));
            SpellFactory.GetInstance.SwitchSpell("Arcane Orb");
            Assert.Equal("Spells/Arcane Orb", SpellFactory.GetInstance.currentSpell.Name);

            SpellFactory.GetInstance.SwitchSpell("Standard Orb");
            Assert.Same(standard, SpellFactory.GetInstance.currentSpell);
        }

        [Fact]
        public void ClearedWaveOpensTheShopWhichSellsOnlyForEnoughGold()
        {
            GameWorld world = TestGame.World;
            Player player = TestGame.NewGame("BUYER");
            // Wave one with no enemies left and WaveSpawned set should move play to the shop
            // within two frames.
            EnemyFactory.waveId = 1;
            EnemyFactory.EnemyCounter = 0;
            GameWorld.WaveSpawned = true;
            TestGame.Frames(2);
            Assert.Equal(GameWorld.GameState.Shop, GameWorld.gameState);
            // The shop's first build, as after play on the game's first visit: unloaded and empty.
            Shop.ShopLoaded = false;
            Shop.ShopText.Clear();
            Shop.Spells.Clear();
            world.GameStates();
            // One extra button plus one per spell for sale, with five spells priced from 200 to
            // 1500.
            Assert.Equal(1 + 5, world.UIElements.OfType<Button>().Count());
            Assert.Equal(new[] { 200, 700, 1000, 1200, 1500 }, Shop.Spells.Select(s => s.Price));
            // Fields are separated by "  -  ", and the price comes last with a dollar sign.
            Assert.Equal("Arcane Orb  -  Arcane  -  10  -  2  -  550  -  $200", Shop.ShopText[0]);

            Spell moon = Shop.Spells[1];
            // 699 is one short of the Moon Orb's 700, so the buy should leave gold, the shop list
            // and the database owner unchanged.
            player.Gold = 699;
            world._Shop.Buy(moon);
            Assert.Equal(699, player.Gold);
            Assert.Equal(5, Shop.Spells.Count);
            Assert.NotEqual((object)player.Id, TestGame.Scalar("SELECT PlayerId FROM Spell WHERE Name = @p0", "Moon Orb"));

            // With 750 the buy succeeds: 750 - 700 = 50, saved to the database, and the spell
            // moves from the shop's lists to the player's.
            player.Gold = 750;
            world._Shop.Buy(moon);
            Assert.Equal(50, player.Gold);
            Assert.Equal((object)player.Id, TestGame.Scalar("SELECT PlayerId FROM Spell WHERE Name = @p0", "Moon Orb"));
            Assert.Equal((object)50, TestGame.Scalar("SELECT Gold FROM Player WHERE Id = @p0", player.Id));
            Assert.DoesNotContain(Shop.Spells, s => s.Name == "Spells/Moon Orb");
            Assert.Equal(4, Shop.ShopText.Count);
            Assert.Contains(moon, Player.Spells);
        }
    }
}
