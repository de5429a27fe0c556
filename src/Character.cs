/*
 * Adds speed, health and a health bar to an animated object. Each Update turns current health into
 * a bar width in pixels and marks the character dead once health is zero or below during play.
 * Touching any tile passed to TileCollision zeroes health.
 */
using System;
using MonoGame.Framework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MonsterApocalypse
{
    public abstract class Character : AnimatedGameObject
    {
        protected int speed;
        /// <summary>
        /// Converts speed into pixels per update when a chaser scales its unit direction. For
        /// example, speed 25 gives 3 pixels.
        /// </summary>
        protected float speedNormalizer = 0.12f;
        protected Vector2 velocity = Vector2.Zero;
        public HealthBar HB;
        protected float maxHealth;
        int healthPercentage;
        /// <summary>
        /// Despite the name, this holds a width in pixels, not a percentage: health 10 of 20 on a
        /// 100-pixel bar gives 50. Enemy uses it to crop the bar.
        /// </summary>
        public int HealthPercentage
        {
            get { return healthPercentage; }
            set { healthPercentage = value; }
        }
        protected bool dead;

        public Character(string spriteName, Vector2 position, int speed, int health, Microsoft.Xna.Framework.Content.ContentManager content, float animationFPS, float hbsize) : base(position, content, spriteName, animationFPS)
        {
            this.speed = speed;
            this.maxHealth = health;
            this.health = maxHealth;
            HB = new HealthBar(hbsize);
        }

        public override void Update(GameTime gameTime)
        {
            healthPercentage = (int)Math.Round((health / maxHealth) * HB.sprite.Width);

            // Death is only flagged while in game, so health dropping to zero in another state
            // takes effect once play resumes.
            if(health <= 0 && GameWorld.gameState == GameWorld.GameState.InGame)
            {
                dead = true;
            }

            base.Update(gameTime);

        }

        public override void TileCollision(Rectangle newRectangle, int xOffset, int yOffset)
        {
            if (CollisionBox.Intersects(newRectangle))
            {
                // Any intersecting tile is lethal. Dead is then set on the next Update.
                health = 0;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

    }
}
