/*
 * A lazily created, process-wide factory that holds the player's current spell. LoadStandardSpell
 * reads the Standard Orb row, assigns it to the current player in the same command and adds it to
 * Player.Spells. SwitchSpell picks among the spells the player owns, and Create builds a
 * projectile that copies the current spell's stats. LoadStandardSpell has to run before Create,
 * since Create reads currentSpell.
 */
using MonoGame.Framework;
using Microsoft.Xna.Framework;
using System;
using System.Data.SQLite;

namespace MonsterApocalypse
{
    public class SpellFactory
    {
        public Spell currentSpell;
        readonly static object _lock = new object();
        static SpellFactory instance = null;

        /// <summary>
        /// Double-checked locking: only the first access takes the lock, and the inner check stops
        /// two threads from each building an instance.
        /// </summary>
        public static SpellFactory GetInstance
        {
            get
            {
                if (instance == null)
                {
                    lock (_lock)
                    {
                        if (instance == null)
                        {
                            instance = new SpellFactory();
                        }
                    }
                }
                return instance;
            }
        }

        private SpellFactory()
        {

        }

        public void LoadStandardSpell()
        {
            using (SQLiteConnection con = new SQLiteConnection(DatabaseConnection.CONNECTIONSTRING))
            {
                con.Open();
                SQLiteCommand command = con.CreateCommand();
                // The SELECT and the UPDATE share one command text and one set of parameters, so
                // both use the same spell name.
                command.CommandText = @"SELECT Id, Name, Damage, Firerate, Speed, Type 
                                    FROM Spell 
                                    WHERE Name = @Name; UPDATE Spell SET PlayerId = @PlayerId WHERE Name = @Name;";
                command.Parameters.AddWithValue("@Name", "Standard Orb");
                command.Parameters.AddWithValue("@PlayerId", GameWorld.GetInstance._Player.Id);
                SQLiteDataReader rdr = command.ExecuteReader();
                while (rdr.Read())
                {
                    // The name is stored with a "Spells/" prefix, which SwitchSpell also adds
                    // before matching. The Type text must parse as a SpellType name.
                    currentSpell = new Spell(Convert.ToInt32(rdr["Id"]), "Spells/" + Convert.ToString(rdr["Name"]), (Spell.SpellType)Enum.Parse(typeof(Spell.SpellType), Convert.ToString(rdr["Type"])), Convert.ToInt32(rdr["Damage"]), Convert.ToInt32(rdr["Speed"]), Convert.ToInt32(rdr["Firerate"]), 0);
                }
                rdr.Close();
                Player.Spells.Add(currentSpell);
            }
        }

        public void SwitchSpell(string spellName)
        {
            // Find returns null for a spell the player does not own, and the current spell then
            // stays as it was.
            Spell spell = Player.Spells.Find(s => s.Name == "Spells/"+spellName);

            if(spell != null)
            {
                currentSpell = spell;
            }

        }

        public Spell Create(Vector2 direction, Vector2 position)
        {
            return new Spell(currentSpell.Name, direction, position, currentSpell.Type, currentSpell.Damage, currentSpell.Speed, currentSpell.Firerate);
        }

    }
}
