/*
 * A base tile holding a texture and the rectangle it covers. The property's setter is protected,
 * but the public field can be written by anyone, and Draw here draws nothing.
 */
using MonoGame.Framework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonsterApocalypse
{
    public class Tiles
    { 
        protected Texture2D texture;

        public Rectangle rectangle;

        public Rectangle Rectangle
        {
            get { return rectangle; }
            protected set
            {
                rectangle = value;
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
        }

    }
}
