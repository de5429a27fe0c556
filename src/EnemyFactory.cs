/*
 * Builds enemy waves from a SQLite database. EnemyWave advances the wave number, reads how many of
 * each enemy type the wave holds, and starts one background thread per enemy. Each thread calls
 * Create, which reads that type's stats under a lock and places the enemy at a random point inside
 * the map. The thread then hands the enemy to GameWorld.AddObject, where it waits until the game
 * loop merges it. GameWorld reads the static EnemyCounter and waveId to decide when a wave ends
 * and when the game is over.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;

namespace MonsterApocalypse
{
    public class EnemyFactory
    {
        SQLiteConnection connection = new SQLiteConnection("Data Source=DABD.db;Version=3");

        /// <summary>
        /// Shared by all spawn threads; Create writes and returns it while holding _lock, so one
        /// thread's enemy is not overwritten before it is returned.
        /// </summary>
        private Enemy enemy;

        /// <summary>
        /// Reset to zero and then raised once per queued enemy in EnemyWave; GameWorld treats zero
        /// as the end of a wave.
        /// </summary>
        public static int EnemyCounter = 0;
        private static List<Thread> enemiesToSpawn = new List<Thread>();
        private Thread T;
       

        /// <summary>
        /// Starts at 0 and is raised once per EnemyWave call, so the first call loads wave 1.
        /// </summary>
        public static int waveId = 0;

        /// <summary>
        /// Singleton Enemy Factory
        /// </summary>
        #region Singleton
         private static readonly object _lock = new object();
        private static EnemyFactory instance = null;

        public static EnemyFactory GetInstance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer test from each
                // building one.
                if (instance == null)
                {
                    lock (_lock)
                    {
                        if (instance == null)
                        {
                            instance = new EnemyFactory();
                        }
                    }
                }
                return instance;
            }
        }

        private EnemyFactory()
        {
        }
        #endregion
        /// <summary>
        /// Calls all enemies from the wave corresponding the current waveId and adds them to a list
        /// </summary>
        public void EnemyWave()
        {
            enemiesToSpawn.Clear();

            // Raised before the check, so the call that would load wave 6 still moves waveId to 6
            // but queues no enemies.
            waveId++;

            if (waveId != 6)
            {
                EnemyCounter = 0;

                using (var connection = new SQLiteConnection(
                      "Data Source=DABD.db;Version=3"))
                {
                    connection.Open();
                    SQLiteCommand cmd = connection.CreateCommand();
                    cmd.CommandText = @"SELECT enemywave.Id, enemiesinwave.Amount, enemiesinwave.enemyid 
                                       FROM enemiesinwave 
                                       JOIN enemywave on enemywave.Id = enemiesinwave.WaveId 
                                       WHERE enemywave.Id = @WaveId;";
                    cmd.Parameters.AddWithValue("@WaveId", waveId);
                    var dataReader = cmd.ExecuteReader();
                    while (dataReader.Read())
                    {
                        int enemyId = Convert.ToInt32(dataReader["EnemyId"]);
                        int amount = Convert.ToInt32(dataReader["Amount"]);

                        for (int i = 0; i < amount; i++)
                        {
                            EnemyCounter++;

                            // enemyId is declared inside the while loop, so each lambda captures
                            // its own row's value; the threads are only created here and are
                            // started after the reader is done.
                            T = new Thread(() => GameWorld.GetInstance.AddObject(Create(enemyId)));

                            enemiesToSpawn.Add(T);
                        }
                    }
                }
                foreach (var enemy in enemiesToSpawn)
                {
                    // Background threads do not keep the process alive if the game exits while
                    // enemies are still spawning.
                    enemy.IsBackground = true;
                    enemy.Start();
                }
            }
        }

        static Random random = new Random();
        /// <summary>
        /// Creates an enemy of Type enemy with different properties based on the database
        /// </summary>
        GameObject Create(int id)
        {
            // Holding _lock serialises the spawn threads, which also keeps the shared Random and
            // the enemy field from being used by two threads at once.
            lock (_lock)
            {
                using (var connection = new SQLiteConnection(
                      "Data Source=DABD.db;Version=3"))
                {
                    connection.Open();
                    SQLiteCommand cmd = connection.CreateCommand();
                    cmd.CommandText = @"SELECT * FROM enemy WHERE Id = @id;";
                    cmd.Parameters.AddWithValue("@id", id);
                    var dataReader = cmd.ExecuteReader();
                    while (dataReader.Read())
                    {
                        string name = Convert.ToString(dataReader["name"]);
                        int speed = Convert.ToInt32(dataReader["speed"]);
                        int health = Convert.ToInt32(dataReader["health"]);
                        int damage = Convert.ToInt32(dataReader["damage"]);
                        int gold = Convert.ToInt32(dataReader["gold"]);
                        int point = Convert.ToInt32(dataReader["point"]);

                        // Random.Next excludes its upper bound, so each coordinate lies at least
                        // 30 from the map's near edge and at least 31 from its far edge; for name
                        // Bat the sprite path is Enemy/Bat/Down/Bat (0).
                        enemy = new Enemy($"Enemy/{name}/Down/{name} (0)", new Vector2(random.Next(30, GameWorld.GetInstance.map.Width - 30), random.Next(
                        30, GameWorld.GetInstance.map.Height - 30)), speed, health, damage, gold, point, GameWorld.GetInstance.Content, 6f);

                        enemy.name = name;
                    }
                }
                return enemy;
            }
        }
    }
}
