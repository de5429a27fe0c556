/*
 * Lists the spells a player can buy and handles buying them, using the shop and spell tables in
 * DABD.db. GetShop fills ShopText and Spells in step, one entry of each per row, and caches them
 * behind ShopLoaded. Buy spends gold and records the new owner, then forces a reload so the bought
 * spell drops out of the list.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace MonsterApocalypse
{
    public class Shop
    {
        public static List<string> ShopText = new List<string>();
        public static List<Spell> Spells = new List<Spell>();

        /// <summary>
        /// When true, GetShop keeps the cached lists without querying; Buy sets it false to force a
        /// reload.
        /// </summary>
        public static bool ShopLoaded = false;

        public void GetShop()
        {
            if (ShopLoaded == false)
            {
                Spells.Clear();
                ShopText.Clear();

                using (SQLiteConnection connection = new SQLiteConnection("Data Source=DABD.db;Version=3"))
                {
                    connection.Open();

                    using SQLiteCommand command = connection.CreateCommand();
                    // Lists spells with no owner or owned by another player. NULL needs its own
                    // test because a comparison with NULL is never true in SQL.
                    command.CommandText =
                    @"Select spell.Id, spell.Name, spell.Damage, spell.Firerate, spell.Speed, spell.Type, shop.Price 
                                    from shop 
                                    join spell on spell.Id = shop.SpellId 
                                    where spell.PlayerId is null or spell.PlayerId <> @Id;";

                    command.Parameters.AddWithValue("@Id", GameWorld.GetInstance._Player.Id);


                    using SQLiteDataReader dataReader = command.ExecuteReader();

                    while (dataReader.Read())
                    {
                        ShopText.Add(Convert.ToString(dataReader["Name"] + "  -  " + dataReader["Type"] + "  -  " + dataReader["Damage"]
                        + "  -  " + dataReader["Firerate"] + "  -  " + dataReader["Speed"] + "  -  $" + dataReader["Price"]));

                        Spells.Add(
                        new Spell(
                        Convert.ToInt32(dataReader["Id"]),
                        "Spells/" + Convert.ToString(dataReader["Name"]),
                        (Spell.SpellType)Enum.Parse(typeof(Spell.SpellType), Convert.ToString(dataReader["Type"])),
                        Convert.ToInt32(dataReader["Damage"]), Convert.ToInt32(dataReader["Speed"]), Convert.ToInt32(dataReader["Firerate"]),
                        Convert.ToInt32(dataReader["Price"])));
                    }
                }
            }
            ShopLoaded = true;
        }

        public void Buy(Spell spell)
        {
            Spell shopSpell = spell;

            // Equal gold and price is enough: 40 gold buys a spell priced 40 and leaves 0, which
            // is written back in the same command as the new owner.
            if (GameWorld.GetInstance._Player.Gold >= shopSpell.Price)
            {
                GameWorld.GetInstance._Player.Gold -= shopSpell.Price;

                using (SQLiteConnection connection = new SQLiteConnection("Data Source=DABD.db;Version=3"))
                {
                    connection.Open();

                    SQLiteCommand command = connection.CreateCommand();
                    command.CommandText =
                    @"UPDATE Spell SET PlayerId = @PlayerId WHERE Id = @Id; UPDATE Player SET Gold = @Gold WHERE Id = @PlayerId;";

                    command.Parameters.AddWithValue("@PlayerId", GameWorld.GetInstance._Player.Id);
                    command.Parameters.AddWithValue("@Id", shopSpell.spellId);
                    command.Parameters.AddWithValue("@Gold", GameWorld.GetInstance._Player.Gold);
                    command.ExecuteNonQuery();
                }

                ShopLoaded = false;
                GetShop();

                // Ownership is set on the caller's Spell object after the reload, and that same
                // object goes into the player's list.
                shopSpell.PlayerId = GameWorld.GetInstance._Player.Id;

                Player.Spells.Add(shopSpell);
            }
        }
    }
}
