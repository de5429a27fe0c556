/*
 * Base for menu panels and buttons. It loads a texture by name and draws it centered on its
 * position, tinted by RenderColor, which defaults to white.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MonsterApocalypse
{
    public class UIElement
    {
        protected Vector2 ElementCenter;
        protected Color renderColor = Color.White;
        protected ContentManager content;
        protected Texture2D sprite;
        protected Vector2 position;

        public Color RenderColor
        {
            get { return renderColor; }
            set { renderColor = value; }
        }

        public UIElement(Vector2 position, string spriteName, ContentManager content)
        {
            this.position = position;
            this.sprite = content.Load<Texture2D>(spriteName);
            // Uses integer halves, so a 101-by-40 sprite gets an origin of (50, 20) and its center
            // lands on position.
            ElementCenter = new Vector2(sprite.Width / 2, sprite.Height / 2);
        }

        public virtual void Update(GameTime gameTime)
        {

        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(sprite, position, null, renderColor, 0f, ElementCenter, 1f, SpriteEffects.None, 0f);
        }
    }
}
