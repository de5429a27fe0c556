/*
 * Builds a player name from keyboard input, reacting only to keys that were not already down on
 * the previous call. Enter or SubmitName inserts a Player row with fixed starting stats and starts
 * the game. The name is static, so every instance edits the same text.
 */
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace MonsterApocalypse
{
    public class SubmitUser
    {
        /// <summary>
        /// Holds the keys from the previous call. It starts as five default entries and is replaced
        /// by each call's pressed keys.
        /// </summary>
        private Keys[] lastPressedKeys = new Keys[5];
        public static string Name { get => name; set => name = value; }
        private static string name = string.Empty;

        public void GetKeys()
        {
            var state = Keyboard.GetState();
            var pressedKeys = state.GetPressedKeys();

            foreach (Keys key in pressedKeys)
            {
                if (!lastPressedKeys.Contains(key))
                {
                    OnKeyDown(key);
                }
            }

            lastPressedKeys = pressedKeys;
        }

        public void OnKeyDown(Keys key)
        {
            if (key == Keys.Back)
            {
                if (name.Length > 0)
                {
                    name = name.Remove(name.Length - 1);
                }
                else
                {
                    name = string.Empty;
                }
            }
            else if (key == Keys.Space)
            {
                name += " ";
            }
            else if (key == Keys.Enter)
            {
                SubmitName();
            }
            else if (key == Keys.LeftShift || key == Keys.RightShift || key == Keys.Right || key == Keys.Left || key == Keys.Up || key == Keys.Down)
            {
                name = name ?? "";
            }
            else
            {
                // The limit is checked before appending, and keys are added by their enum name. At
                // length 16, pressing D1 adds "D1", giving 18 characters.
                if (name.Length < 17)
                {
                    name += key.ToString();
                }
                else
                {
                    name = name ?? "";
                }
            }
        }

        public void SubmitName()
        {
            // An empty name inserts nothing and does not start the game.
            if (name.Length > 0)
            {
                using (SQLiteConnection con = new SQLiteConnection(DatabaseConnection.CONNECTIONSTRING))
                {
                    con.Open();
                    SQLiteCommand command = con.CreateCommand();
                    // Every new player starts with 0 gold, 105 health, speed 200 and 0 points.
                    command.CommandText = "INSERT INTO Player (Id, Name, Gold, Health, Speed, Point) VALUES (null, @Name, 0, 105, 200, 0);";
                    command.Parameters.AddWithValue("@Name", Name);
                    command.ExecuteNonQuery();
                }
                GameWorld.GetInstance.InizializeGame();
            }
        }
    }
}
