/*
 * Advances a two-frame looping animation index from accumulated game time and draws the current
 * sprite untinted at its position. Subclasses read currentAnimationIndex to choose which texture
 * to load, and the collision box is the sprite's own size placed at its top-left corner.
 */
using MonoGame.Framework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonsterApocalypse
{
    public abstract class AnimatedGameObject : GameObject
    {
        /// <summary>
        /// Seconds since the animation last looped. It is cleared together with the index so that
        /// counting restarts from frame 0.
        /// </summary>
        double timeElapsed;
        float animationFPS = 2f;
        int frames = 2;
        /// <summary>
        /// Public so subclasses can pick a frame texture. After Update it is always 0 or 1, because
        /// frames is fixed at 2.
        /// </summary>
        public int currentAnimationIndex;

        /// <summary>
        /// Matches Draw, which uses a zero origin and scale 1, so the box covers exactly the drawn
        /// pixels.
        /// </summary>
        public override Rectangle CollisionBox
        {
            get
            {
                return new Rectangle((int)position.X, (int)position.Y, sprite.Width, sprite.Height);
            }
        }

        public AnimatedGameObject(Vector2 position, Microsoft.Xna.Framework.Content.ContentManager content, string spriteName, float animationFPS) : base (spriteName, position, content)
        {
            this.animationFPS = animationFPS;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            
            timeElapsed += gameTime.ElapsedGameTime.TotalSeconds;

            // Example at 2 fps: 0.7 s gives 1.4, so frame 1. At 1.0 s it gives 2, which reaches
            // frames and wraps to 0.
            currentAnimationIndex = (int)(timeElapsed * animationFPS);

            // A single frame long enough to skip past 2 is reset too.
            if(currentAnimationIndex >= frames)
            {
                currentAnimationIndex = 0;
                timeElapsed = 0;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(sprite, position, null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
        }
    }
}
