/*
 * An enemy starts chasing the player once the player comes inside a 320-pixel box around it, or
 * once it has taken damage, and then never stops. It picks a directional frame texture from where
 * the player is, and hits on contact at most once per attack-timer cycle. On death it drops a coin
 * worth its gold, awards its points and removes itself. Update runs death handling, chase, sprite
 * choice, the base update, and then the timer.
 */
using System;
using MonoGame.Framework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MonsterApocalypse
{
    public class Enemy : Character
    {
        int damage;
        Vector2 chase;
        public int enemyId;
        /// <summary>
        /// Not set by the constructor, but Movement builds texture paths from it, so it must be set
        /// before the first Update.
        /// </summary>
        public string name;
        public int GoldOnKill;
        public int PointOnKill;

        Random rnd = new Random();

        const float timer = 1f;
        /// <summary>
        /// Counts down from 1 second and refills whenever it drops below zero. Each refill clears
        /// attacking, so after a hit the next one can come 0 to 1 second later.
        /// </summary>
        float attacktimer = timer;
        bool playerSpotted = false;
        bool attacking = false;

        public Enemy(string spriteName, Vector2 position, int speed, int health, int damage, int gold, int point, Microsoft.Xna.Framework.Content.ContentManager content, float animationFPS) : base (spriteName, position, speed, health, content, animationFPS, 0.25f)
        {
            this.damage = damage;
            this.GoldOnKill = gold;
            this.PointOnKill = point;
            System.Threading.Thread.Sleep(rnd.Next(500, 5000));
        }


        /// <summary>
        /// The direction is normalized and then scaled, so the step length is speed × 0.12 whatever
        /// the distance to the player.
        /// </summary>
        public void Chase()
        {
            playerSpotted = true;
            
            chase.Normalize();
            chase *= speed * speedNormalizer;
            position += chase;
        }

        public void SpotPlayer()
        {
            Vector2 playerPos = GameWorld.GetInstance._Player.Position;
            chase = (new Vector2(playerPos.X, playerPos.Y) - position);

            if (!playerSpotted)
            {
                // The check is a square 640 pixels across centred on the enemy, not a circle.
                if (playerPos.X < position.X + 320f && playerPos.X > position.X - 320f && playerPos.Y < position.Y + 320f && playerPos.Y > position.Y - 320f)
                {
                    Chase();
                }
                else if(health < maxHealth)
                {
                    Chase();
                }
            }
            else
            {
                Chase();
            }
        }

        public void Movement()
        {
            Vector2 playerPos = GameWorld.GetInstance._Player.Position;

            if(position.X < playerPos.X && playerPos.Y >= position.Y - 70 && playerPos.Y <= position.Y + 70)
            {
                // Right is chosen only when the player is within 70 pixels vertically. A player to
                // the right but 100 pixels below gets the Down frames. If the enemy and player
                // share a position, no branch matches and the previous texture name is kept.
                _spriteName = $"Enemy/{name}/Right/{name} ({currentAnimationIndex})";
            }
            else if(position.X > playerPos.X)
            {
                _spriteName = $"Enemy/{name}/Left/{name} ({currentAnimationIndex})";
            }
            else if(position.Y < playerPos.Y)
            {
                _spriteName = $"Enemy/{name}/Down/{name} ({currentAnimationIndex})";
            }
            else if(position.Y > playerPos.Y)
            {
                _spriteName = $"Enemy/{name}/Up/{name} ({currentAnimationIndex})";
            }
            sprite = content.Load<Texture2D>(_spriteName);
        }

        public override void Update(GameTime gameTime)
        {
            // On death the coin is dropped, points go to the player and EnemyFactory's live count
            // drops by one.
            if (dead)
            {
                ItemDrop itemDrop = new ItemDrop(position, "coin", GoldOnKill);
                GameWorld.GetInstance.AddObject(itemDrop);
                GameWorld.GetInstance.RemoveObject(this);
                GameWorld.GetInstance._Player.Point += PointOnKill;
                EnemyFactory.EnemyCounter--;
            }

            SpotPlayer();
            Movement();
            base.Update(gameTime);

            // KILL ENEMIES K
            if (Keyboard.GetState().IsKeyDown(Keys.K))
            {
                dead = true;
            }

            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            attacktimer -= elapsed;

            if (attacktimer < 0)
            {
                attacktimer = timer;
                attacking = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The bar sits 20 pixels above the enemy and is cropped to the current health width.
            HB.Draw(spriteBatch, new Vector2(position.X, position.Y - 20), new Rectangle(0, 0, HealthPercentage, HB.sprite.Height));
            base.Draw(spriteBatch);
        }

        public override void DoCollision(GameObject otherObject)
        {
            if (otherObject is Player)
            {
                // Contact damages the player only while no attack is pending. The attack timer
                // reopens the window.
                if (attacking == false)
                {
                    otherObject.Health -= damage;
                    attacking = true;
                }
            }
        }
    }
}
