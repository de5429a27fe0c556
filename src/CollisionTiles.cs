/*
 * Loads the numbered tile texture through the game's content manager and draws it untinted,
 * stretched to fill its rectangle.
 */
using MonoGame.Framework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonsterApocalypse
{
    public class CollisionTiles : Tiles
    {
        public CollisionTiles(int i, Rectangle newRectangle)
        {
        texture = GameWorld.GetInstance.Content.Load<Texture2D>($"Tiles/Tile ({i})");
        Rectangle = newRectangle;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, rectangle, Color.White);
        }
    }
}
