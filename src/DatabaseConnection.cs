/*
 * Creates and seeds the SQLite game database on first run. If the database file is missing, every
 * table is created and then filled with fixed enemy, wave, spell and shop rows, each step on its
 * own connection. Only the file's presence is checked, not its contents.
 */
using System;
using System.Data.SQLite;
using System.Transactions;
using MonoGame.Framework;
using Microsoft.Xna.Framework;
using System.IO;

namespace MonsterApocalypse
{
    public class DatabaseConnection
    {
        /// <summary>
        /// Shared with SpellFactory and SubmitUser, so they all read and write the same file.
        /// </summary>
        public const string CONNECTIONSTRING = @"Data Source=DABD.db;Version=3";

        //if database file doesnt exist create and fill
        public void InitializeDatabase()
        {
            if (!File.Exists("DABD.db"))
            {
                CreateTables();
                FillTables();
            }
        }

        /// <summary>
        /// Runs a single statement on a connection that the caller has already opened. The caller's
        /// using block closes that connection.
        /// </summary>
        public void ExecuteQueries(string Query_, SQLiteConnection connection)
        {
            SQLiteCommand sqlcmd = new SQLiteCommand(Query_, connection);
            sqlcmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Tables named in foreign keys are created before the tables that point to them.
        /// </summary>
        private void CreateTables()
        {
            using (SQLiteConnection con = new SQLiteConnection(CONNECTIONSTRING))
            {
                con.Open();
                ExecuteQueries("CREATE TABLE Enemy (Id integer primary key, Name string, Damage int, Gold int, Health int, Speed float, Point int);", con);
                ExecuteQueries("CREATE TABLE Player (Id integer primary key, Name string, Gold int, Health int, Speed int, Point int);", con);
                ExecuteQueries("CREATE TABLE EnemyWave (Id integer primary key, Capacity int);", con);
                ExecuteQueries("CREATE TABLE EnemiesInWave (WaveId int, EnemyId int, Amount int, FOREIGN KEY (WaveId) REFERENCES EnemyWave(Id), FOREIGN KEY (EnemyId) REFERENCES Enemy(Id));", con);
                ExecuteQueries("CREATE TABLE Spell (Id integer primary key, Name string, Damage int, firerate int, speed int, Type string, PlayerId int, FOREIGN KEY (PlayerId) REFERENCES Player(Id));", con);
                ExecuteQueries("CREATE TABLE Shop (SpellId integer primary key, price int);", con);
            }
        }

        //hardcoding all values into the Tables
        private void FillTables()
        {
            // Enemy and EnemyWave rows go in first because EnemiesInWave refers to their ids by
            // number.
            EnemyTable();

            EnemyWaveTable();

            EnemiesInWaveTable();

            SpellTable();

            ShopTable();
        }

        /// <summary>
        /// Id is an integer primary key and null is inserted, so SQLite numbers the rows in insert
        /// order: Skeleton 1, Alien 2, Cyborg 3, Devil 4. The wave rows below depend on these
        /// numbers.
        /// </summary>
        private void EnemyTable()
        {
            using (SQLiteConnection con = new SQLiteConnection(CONNECTIONSTRING))
            {
                con.Open();

                //Enemy
                ExecuteQueries("INSERT INTO Enemy (Id, Name, Damage, Gold, Health, Speed, Point) VALUES (null, 'Skeleton', 5, 100, 20, 22, 30);", con);
                ExecuteQueries("INSERT INTO Enemy (Id, Name, Damage, Gold, Health, Speed, Point) VALUES (null, 'Alien', 10, 250, 35, 26, 50);", con);
                ExecuteQueries("INSERT INTO Enemy (Id, Name, Damage, Gold, Health, Speed, Point) VALUES (null, 'Cyborg', 15, 300, 50, 25, 70);", con);
                ExecuteQueries("INSERT INTO Enemy (Id, Name, Damage, Gold, Health, Speed, Point) VALUES (null, 'Devil', 25, 500, 90, 29, 120);", con);
            }
        }

        /// <summary>
        /// Adds five waves with ids 1 to 5. Only Id is given, so Capacity is left null.
        /// </summary>
        private void EnemyWaveTable()
        {
            using (SQLiteConnection con = new SQLiteConnection(CONNECTIONSTRING))
            {
                con.Open();
                //Wave
                ExecuteQueries("INSERT INTO EnemyWave(Id) VALUES (null);", con);
                ExecuteQueries("INSERT INTO EnemyWave(Id) VALUES (null);", con);
                ExecuteQueries("INSERT INTO EnemyWave(Id) VALUES (null);", con);
                ExecuteQueries("INSERT INTO EnemyWave(Id) VALUES (null);", con);
                ExecuteQueries("INSERT INTO EnemyWave(Id) VALUES (null);", con);
            }
        }

        /// <summary>
        /// Each row is a wave id, an enemy id and a count. Wave 4, for example, holds 4 Skeletons,
        /// 4 Aliens, 3 Cyborgs and 1 Devil, which is 12 enemies, and wave 5 holds 15.
        /// </summary>
        private void EnemiesInWaveTable()
        {
            using (SQLiteConnection con = new SQLiteConnection(CONNECTIONSTRING))
            {
                con.Open();
                //Wave 1
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (1, 1, 5);", con);

                //Wave 2
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (2, 1, 5);", con);
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (2, 2, 2);", con);

                //Wave 3
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (3, 1, 6);", con);
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (3, 2, 2);", con);
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (3, 3, 2);", con);

                //Wave 4
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (4, 1, 4);", con);
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (4, 2, 4);", con);
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (4, 3, 3);", con);
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (4, 4, 1);", con);

                //Wave 5
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (5, 1, 3);", con);
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (5, 2, 5);", con);
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (5, 3, 5);", con);
                ExecuteQueries("INSERT INTO EnemiesInWave(WaveId, EnemyId, Amount) VALUES (5, 4, 2);", con);
            }
        }
        
        /// <summary>
        /// Spells get ids 1 to 6 in this order. PlayerId starts null, and SpellFactory sets it for
        /// Standard Orb. The Type strings are parsed into Spell.SpellType by name, so they must
        /// match that enum.
        /// </summary>
        private void SpellTable()
        {
            using (SQLiteConnection con = new SQLiteConnection(CONNECTIONSTRING))
            {
                con.Open();
                ExecuteQueries("INSERT INTO Spell (Id, Name, Damage, firerate, speed, Type, PlayerId) VALUES (null, 'Arcane Orb', 10, 2, 550, 'Arcane', null);", con);
                ExecuteQueries("INSERT INTO Spell (Id, Name, Damage, firerate, speed, Type, PlayerId) VALUES (null, 'Moon Orb', 15, 1, 600, 'Arcane', null);", con);
                ExecuteQueries("INSERT INTO Spell (Id, Name, Damage, firerate, speed, Type, PlayerId) VALUES (null, 'Nature Orb', 20, 2, 650, 'Nature', null);", con);
                ExecuteQueries("INSERT INTO Spell (Id, Name, Damage, firerate, speed, Type, PlayerId) VALUES (null, 'Spirit Orb', 20, 2, 700, 'Nature', null);", con);
                ExecuteQueries("INSERT INTO Spell (Id, Name, Damage, firerate, speed, Type, PlayerId) VALUES (null, 'Thunder Bomb', 25, 3, 650, 'Element', null);", con);
                ExecuteQueries("INSERT INTO Spell (Id, Name, Damage, firerate, speed, Type, PlayerId) VALUES (null, 'Standard Orb', 5, 4, 300, 'All', null);", con);
            }
        }

        /// <summary>
        /// SpellId takes ids 1 to 5 in insert order, which pairs these prices with spells 1 to 5:
        /// Arcane Orb 200 up to Thunder Bomb 1500. Standard Orb, id 6, gets no price row.
        /// </summary>
        private void ShopTable()
        {
            using (SQLiteConnection con = new SQLiteConnection(CONNECTIONSTRING))
            {
                con.Open();
                ExecuteQueries("INSERT INTO Shop (SpellId, price) VALUES (null, 200);", con);
                ExecuteQueries("INSERT INTO Shop (SpellId, price) VALUES (null, 700);", con);
                ExecuteQueries("INSERT INTO Shop (SpellId, price) VALUES (null, 1000);", con);
                ExecuteQueries("INSERT INTO Shop (SpellId, price) VALUES (null, 1200);", con);
                ExecuteQueries("INSERT INTO Shop (SpellId, price) VALUES (null, 1500);", con);
            }
        }
    }
}
