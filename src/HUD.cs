/*
 * Keeps and draws the in-game heads-up display: a health bar, score, gold, wave number, enemies
 * left and a whole-second timer. Update advances the timer only in the InGame state and zeroes it
 * in the Shop state or while no wave is spawned, so the shown time restarts with each wave. Draw
 * reads live values from GameWorld's player and EnemyFactory each frame. SpellMenu appends a row
 * of spell buttons to the shared UI list without clearing it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonsterApocalypse
{
    public class HUD
    {
        /// <summary>
        /// Fraction of the current second. It is static, so every HUD instance shares it.
        /// </summary>
        private static float timer;
        private static int counter;
        public static int killcount;

        public void SpellMenu()
        {
            // Buttons sit 100 pixels apart along y = 700, starting at x = 100.
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(100, 700), "ArcaneButton", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(200, 700), "MoonButton", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(300, 700), "NatureButton", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(400, 700), "SpiritButton", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(500, 700), "ThunderButton", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(600, 700), "StandardOrbButton", GameWorld.GetInstance.Content));
        }

        public void Update(GameTime gameTime)
        {
            if (GameWorld.gameState == GameWorld.GameState.InGame)
            {
                timer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                // (int)timer stays 0 until timer reaches 1, so counter only gains whole seconds.
                // At 60 frames per second, about 60 frames of 0.0167 s add 1, then timer resets
                // and drops any leftover fraction.
                counter += (int)timer;

                if (timer >= 1)
                {
                    timer = 0;
                }
            }

            // This check runs after the increment, so a frame spent in the shop or before a wave
            // starts always ends with counter at 0.
            if (GameWorld.gameState == GameWorld.GameState.Shop || GameWorld.WaveSpawned == false)
            {
                counter = 0;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (GameWorld.gameState == GameWorld.GameState.InGame || GameWorld.gameState == GameWorld.GameState.Shop)
            {
                // The bar is handed a rectangle as wide as the player's HealthPercentage and as
                // tall as the bar sprite, so lower health gives a narrower rectangle; 50 gives one
                // 50 pixels wide.
                GameWorld.GetInstance._Player.HB.Draw(spriteBatch, new Vector2(50, 40), new Rectangle(0, 0, GameWorld.GetInstance._Player.HealthPercentage, GameWorld.GetInstance._Player.HB.sprite.Height));
                spriteBatch.DrawString(GameWorld.GetInstance.BigFont, string.Format("Highscore: {0}", GameWorld.GetInstance._Player.Point), new Vector2(50, 75), Color.White);
                spriteBatch.DrawString(GameWorld.GetInstance.BigFont, string.Format("Gold: {0}", GameWorld.GetInstance._Player.Gold), new Vector2(50, 120), Color.White);
                spriteBatch.DrawString(GameWorld.GetInstance.BigFont, string.Format("Wave number: {0}", EnemyFactory.waveId), new Vector2(50, 165), Color.White);
                spriteBatch.DrawString(GameWorld.GetInstance.BigFont, string.Format("Enemies left: {0}", EnemyFactory.EnemyCounter), new Vector2(50, 210), Color.White);
                spriteBatch.DrawString(GameWorld.GetInstance.BigFont, string.Format("Time: {0}", counter), new Vector2(50, 255), Color.White);
            }
        }
    }
}
