/*
 * Defines the player character. It loads its stats from DABD.db by the entered name, moves with
 * WASD, fires the current spell with the arrow keys and writes points and gold back. Update runs
 * movement, shooting and physics, saves the score while the shop is open and calls EndOfGame once
 * dead, which saves again, resets wave state and removes the player. The sprite name also serves
 * as the facing direction that Shoot checks, so the movement keys decide which arrow keys can
 * fire.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace MonsterApocalypse
{
    public class Player : Character
    {
        /// <summary>
        /// Static, so every Player shares it and it keeps its last value; a Player built later
        /// starts from whichever frame was chosen last.
        /// </summary>
        private static string spriteName = "Player/Down/Down (0)";
        private int gold;
        private int point;
        private int id;
        /// <summary>
        /// Seconds since the last shot, compared against the spell's fire interval in Shoot.
        /// </summary>
        private double shoot;
        public Vector2 direction;

        public int Gold
        {
            get { return gold; }
            set { gold = value; }
        }
        public int Point
        {
            get { return point; }
            set { point = value; }
        }

        public string Name = string.Empty;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Spells the player has bought. Shop.Buy adds to this list and EndOfGame clears it.
        /// </summary>
        public static List<Spell> Spells = new List<Spell>();

        public Player(Vector2 position, int id, string name, int speed, int health, int gold, int point, ContentManager content, float animationFPS)
            : base(spriteName, position, speed, health, content, animationFPS, 0.9f)
        {
            this.id = id;
            Name = name;
            Gold = gold;
            this.point = point;
        }

        public static void CreatePlayer()
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=DABD.db;Version=3"))
            {
                connection.Open();

                SQLiteCommand command = connection.CreateCommand();
                command.CommandText =
                @"SELECT Id, Name, Speed, Health, Gold, Point FROM Player WHERE Name = @Name;";

                command.Parameters.AddWithValue("@Name", SubmitUser.Name);

                SQLiteDataReader dataReader = command.ExecuteReader();

                // Each matching row replaces GameWorld's player. With duplicate names the last row
                // wins; with no match the previous player stays in place.
                while (dataReader.Read())
                {
                    GameWorld.GetInstance._Player = new Player(new Vector2(200, 200), Convert.ToInt32(dataReader["id"]),
                    Convert.ToString(dataReader["Name"]), Convert.ToInt32(dataReader["Speed"]), Convert.ToInt32(dataReader["Health"]), Convert.ToInt32(dataReader["Gold"]), Convert.ToInt32(dataReader["Point"]), GameWorld.GetInstance.Content, 6.0f);
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Velocity is rebuilt from the keys every frame, then scaled by speed and the frame
            // time. W plus D gives (1, -1), about 1.41 times speed, and A plus D cancels to zero.
            velocity = Vector2.Zero;
            PlayerMovement(Keyboard.GetState());
            Shoot();
            velocity *= speed;
            position += velocity * GameWorld.DeltaTime;

            if (dead)
                EndOfGame();

            // While the shop is open, this writes to the database on every Update call.
            if (GameWorld.gameState == GameWorld.GameState.Shop)
                UpdatePlayerScore();

            base.Update(gameTime);
        }

        public void UpdatePlayerScore()
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=DABD.db;Version=3"))
            {
                connection.Open();

                SQLiteCommand command = connection.CreateCommand();
                command.CommandText =
                @"UPDATE Player SET Point = @Point WHERE Id = @PlayerId; UPDATE Player SET Gold = @Gold WHERE Id = @PlayerId;";
                // Values come from GameWorld's current player rather than this instance, and both
                // statements use the same @PlayerId.
                command.Parameters.AddWithValue("@PlayerId", GameWorld.GetInstance._Player.Id);
                command.Parameters.AddWithValue("@Point", GameWorld.GetInstance._Player.Point);
                command.Parameters.AddWithValue("@Gold", GameWorld.GetInstance._Player.Gold);
                command.ExecuteNonQuery();
            }
        }

        public void EndOfGame()
        {
            // The score is saved before the player is removed and the wave counters are reset.
            UpdatePlayerScore();
            GameWorld.gameState = GameWorld.GameState.Leaderboard;
            GameWorld.WaveSpawned = false;
            EnemyFactory.waveId = 0;
            HUD.killcount = 0;
            Spells.Clear();
            GameWorld.GetInstance.RemoveObject(this);
        }

        public void Shoot()
        {
            // Firerate is scaled to seconds between shots: Firerate 5 gives 0.5 s, and once shoot
            // passes that the next press fires.
            double firerate = SpellFactory.GetInstance.currentSpell.Firerate * 0.1;

            shoot += GameWorld.DeltaTime;

            // A shot needs the arrow key to match the facing in spriteName, so facing Down and
            // pressing Left fires nothing. The else-if chain fires at most one spell per call,
            // trying Down, Up, Left and Right in that order.
            if (Keyboard.GetState().IsKeyDown(Keys.Down) && spriteName.Contains("Down") && shoot > firerate)
            {
                direction = new Vector2(0, 1);
                GameWorld.GetInstance.AddObject(SpellFactory.GetInstance.Create(direction, position));
                shoot = 0;
            }

            else if (Keyboard.GetState().IsKeyDown(Keys.Up) && spriteName.Contains("Up") && shoot > firerate)
            {
                direction = new Vector2(0, -1);
                GameWorld.GetInstance.AddObject(SpellFactory.GetInstance.Create(direction, position));
                shoot = 0;
            }

            else if (Keyboard.GetState().IsKeyDown(Keys.Left) && spriteName.Contains("Left") && shoot > firerate)
            {
                direction = new Vector2(-1, 0);
                GameWorld.GetInstance.AddObject(SpellFactory.GetInstance.Create(direction, position));
                shoot = 0;
            }

            else if (Keyboard.GetState().IsKeyDown(Keys.Right) && spriteName.Contains("Right") && shoot > firerate)
            {
                direction = new Vector2(1, 0);
                GameWorld.GetInstance.AddObject(SpellFactory.GetInstance.Create(direction, position));
                shoot = 0;
            }
        }

        private void PlayerMovement(KeyboardState keyboardState)
        {
            if (keyboardState.IsKeyDown(Keys.A))
            {
                velocity += new Vector2(-1, 0);
                spriteName = string.Format("Player/Left/Left ({0})", currentAnimationIndex);

                // Holding A with the Right arrow moves left while facing right, so Shoot's facing
                // check lets the player fire backwards. The other three keys pair the same way.
                if(keyboardState.IsKeyDown(Keys.A) && keyboardState.IsKeyDown(Keys.Right))
                {
                    spriteName = string.Format("Player/Right/Right ({0})", currentAnimationIndex);
                }
            }
            if (keyboardState.IsKeyDown(Keys.D))
            {
                velocity += new Vector2(1, 0);
                spriteName = string.Format("Player/Right/Right ({0})", currentAnimationIndex);

                if (keyboardState.IsKeyDown(Keys.D) && keyboardState.IsKeyDown(Keys.Left))
                {
                    spriteName = string.Format("Player/Left/Left ({0})", currentAnimationIndex);
                }
            }
            if (keyboardState.IsKeyDown(Keys.W))
            {
                velocity += new Vector2(0, -1);
                spriteName = string.Format("Player/Up/Up ({0})", currentAnimationIndex);

                if (keyboardState.IsKeyDown(Keys.W) && keyboardState.IsKeyDown(Keys.Down))
                {
                    spriteName = string.Format("Player/Down/Down ({0})", currentAnimationIndex);
                }
            }
            // Later checks overwrite spriteName, so with W and S held the facing ends as Down.
            if (keyboardState.IsKeyDown(Keys.S))
            {
                velocity += new Vector2(0, 1);
                spriteName = string.Format("Player/Down/Down ({0})", currentAnimationIndex);

                if (keyboardState.IsKeyDown(Keys.S) && keyboardState.IsKeyDown(Keys.Up))
                {
                    spriteName = string.Format("Player/Up/Up ({0})", currentAnimationIndex);
                }
            }
            // The chosen frame is loaded on every call, so with no key held the last facing and
            // frame are loaded again.
            sprite = content.Load<Texture2D>(spriteName);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
    }
}
