/*
 * Loads the healthbar texture and draws whatever source rectangle the caller passes, scaled by
 * size. Enemy narrows that rectangle as health falls.
 */
using MonoGame.Framework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonsterApocalypse
{
    public class HealthBar
    {
        public Texture2D sprite;
        private float size;
        public HealthBar(float size)
        {
            this.size = size;
            sprite = GameWorld.GetInstance.Content.Load<Texture2D>("healthbar");
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position, Rectangle rectangle)
        {
            spriteBatch.Draw(sprite, position, rectangle, Color.White, 0, Vector2.Zero, size, SpriteEffects.None, 0);
        }

    }
}
