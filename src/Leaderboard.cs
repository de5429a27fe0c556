/*
 * Loads every player row from the DABD.db SQLite file, highest Point first, into Scores as "Name -
 * Point" strings for Menu.Draw to list.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;


namespace MonsterApocalypse
{
    public class Leaderboard
    {
        /// <summary>
        /// Incremented once per row read and not reset by ShowLeaderboard. Menu.Draw stops listing
        /// when its own count reaches this value.
        /// </summary>
        private static int entries = 0;
        public static int Entries
        {
            get { return entries; }
            set { entries = value; }
        }

        public static List<string> Scores = new List<string>();

        public static void ShowLeaderboard()
        {
            // Cleared first so repeated calls do not stack rows.
            Scores.Clear();

            using (SQLiteConnection connection = new SQLiteConnection("Data Source=DABD.db;Version=3"))
            {
                connection.Open();


                SQLiteCommand command = connection.CreateCommand();
                command.CommandText =
                @"SELECT * FROM player ORDER BY Point DESC;";

                SQLiteDataReader dataReader = command.ExecuteReader();

                while (dataReader.Read())
                {
                    Scores.Add(Convert.ToString((dataReader["Name"] + " - " + dataReader["Point"])));
                    entries++;
                }
            }
        }
    }
}
