/*
 * Loads the numbered tile texture and draws it stretched to its rectangle with the colour scaled
 * by 0.7, so it appears dimmer than collision tiles.
 */
using MonoGame.Framework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonsterApocalypse
{
    public class FloorTiles : Tiles
    {
        public FloorTiles(int i, Rectangle newRectangle)
        {
            texture = GameWorld.GetInstance.Content.Load<Texture2D>($"Tiles/Tile ({i})");
            Rectangle = newRectangle;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, rectangle, Color.White * 0.7f);
        }
    }
}
