/*
 * A pickup worth a fixed amount of gold that adds it to the player's gold and removes itself when
 * it touches the player.
 */
using MonoGame.Framework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonsterApocalypse
{
    public class ItemDrop : GameObject
    {
        private int goldValue;

        public ItemDrop(Vector2 position, string spriteName, int goldvalue) : base(spriteName, position, GameWorld.GetInstance.Content)
        {
            this.goldValue = goldvalue;
        }

        public override void DoCollision(GameObject otherObject)
        {
            
            if(otherObject is Player)
            {
                GameWorld.GetInstance._Player.Gold += goldValue;
                GameWorld.GetInstance.RemoveObject(this);
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Drops still lying around when the shop opens remove themselves, so they cannot be
            // collected later.
            if(GameWorld.gameState == GameWorld.GameState.Shop)
            {
                GameWorld.GetInstance.RemoveObject(this);
            }
            base.Update(gameTime);
        }
    }
}
