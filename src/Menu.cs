/*
 * Builds and draws the game's menu screens. Each screen method clears GameWorld's shared
 * UIElements list and refills it with a centered panel and its buttons, so only one screen's
 * elements exist at a time. Start and Resume switch GameWorld.gameState, and Draw adds text for
 * whichever state is active on top of those elements. The pause and shop screens set isPaused,
 * which only Resume clears. SpellShop and Draw both index Shop.ShopText and Shop.Spells by the
 * same position, relying on Shop.GetShop filling the two lists row for row.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;

namespace MonsterApocalypse
{
    public class Menu
    {
        public static bool isPaused;

        public void EnterName()
        {
            GameWorld.GetInstance._EnterNameScreen.GetKeys();
            GameWorld.GetInstance.UIElements.Clear();

            // The panel sits at screen center and the Enter button 55 pixels below it. UIElement
            // draws around its sprite's center, so these positions are centers, not corners.
            GameWorld.GetInstance.UIElements.Add(new UIElement(new Vector2(GameWorld.ScreenWidth / 2, GameWorld.ScreenHeight / 2), "EnterPanel", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(GameWorld.ScreenWidth / 2, (GameWorld.ScreenHeight / 2) + 55), "Enter", GameWorld.GetInstance.Content));
        }

        public void StartMenu()
        {
            GameWorld.GetInstance.UIElements.Clear();
            GameWorld.GetInstance.UIElements.Add(new UIElement(new Vector2(GameWorld.ScreenWidth / 2, GameWorld.ScreenHeight / 2), "MenuPanel1", GameWorld.GetInstance.Content));
            // Buttons are centered horizontally and stacked 100 pixels apart, starting at y = 300.
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(GameWorld.ScreenWidth/2, 300), "Start", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(GameWorld.ScreenWidth / 2, 400), "Instructions", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(GameWorld.ScreenWidth / 2, 500), "Leaderboard", GameWorld.GetInstance.Content));
        }
        public void PauseMenu()
        {
            isPaused = true;

            GameWorld.GetInstance.UIElements.Clear();
            GameWorld.GetInstance.UIElements.Add(new UIElement(new Vector2(GameWorld.ScreenWidth / 2, GameWorld.ScreenHeight / 2), "MenuPanel2", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(GameWorld.ScreenWidth / 2, 300), "Resume", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(GameWorld.ScreenWidth / 2, 400), "Instructions", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(GameWorld.ScreenWidth / 2, 500), "Leaderboard", GameWorld.GetInstance.Content));

        }

        public void GetLeaderboard()
        {
            GameWorld.GetInstance.UIElements.Clear();
            // Scores are loaded before the panel is added, so Draw has fresh rows when the
            // Leaderboard state is shown.
            Leaderboard.ShowLeaderboard();
            GameWorld.GetInstance.UIElements.Add(new UIElement(new Vector2(GameWorld.ScreenWidth / 2, GameWorld.ScreenHeight / 2), "LeaderBoardPanel", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(GameWorld.ScreenWidth / 2, 660), "Back", GameWorld.GetInstance.Content));
        }

        public void Instructions()
        {
            GameWorld.GetInstance.UIElements.Clear();
            GameWorld.GetInstance.UIElements.Add(new UIElement(new Vector2(GameWorld.ScreenWidth / 2, GameWorld.ScreenHeight / 2), "InstructionsPanel", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(GameWorld.ScreenWidth / 2, 660), "Back", GameWorld.GetInstance.Content));
        }

        public void SpellShop()
        {
            isPaused = true;
            GameWorld.GetInstance.UIElements.Clear();
            GameWorld.GetInstance.UIElements.Add(new UIElement(new Vector2(GameWorld.ScreenWidth / 2, GameWorld.ScreenHeight / 2), "ShopPanel", GameWorld.GetInstance.Content));
            GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(GameWorld.ScreenWidth / 2, 660), "NewWave", GameWorld.GetInstance.Content));

            // Loads the shop rows only if they are not already loaded; the loop below reads the
            // result.
            GameWorld.GetInstance._Shop.GetShop();

            for (int i = 0; i < Shop.ShopText.Count; i++)
            {
                // One Buy button is added per listed spell and carries that row's Spell. Buttons
                // are 38 pixels apart from y = 265, so row i = 2 sits at y = 341.
                GameWorld.GetInstance.UIElements.Add(new Button(new Vector2(800, 265 + (i * 38)), "Buy", Shop.Spells.ElementAt(i), GameWorld.GetInstance.Content));
            }
        }

        public void Start()
        {
            // Name is emptied so the name entry screen starts blank.
            SubmitUser.Name = string.Empty;
            GameWorld.gameState = GameWorld.GameState.EnterScreen;
        }

        public void Resume()
        {
            isPaused = false;
            GameWorld.gameState = GameWorld.GameState.InGame;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // States with no case here, such as InGame, draw no extra text.
            switch (GameWorld.gameState)
            {
                case GameWorld.GameState.Shop:
                    {
                        // Each shop row is right-aligned to x = 760 by subtracting its measured
                        // width. Rows sit 7 pixels above their Buy button: 258 versus 265, plus i
                        // times 38.
                        spriteBatch.DrawString(GameWorld.GetInstance.SmallFont, "Name: Type: Damage: Firerate: Speed: Price:", new Vector2(440, 230), Color.Blue);

                        for (int i = 0; i < Shop.ShopText.Count; i++)
                        {
                            Vector2 stringSize = GameWorld.GetInstance.SmallFont.MeasureString(Shop.ShopText.ElementAt(i));
                            spriteBatch.DrawString(GameWorld.GetInstance.SmallFont, Shop.ShopText.ElementAt(i), new Vector2(760 - stringSize.X, 258 + (i * 38)), Color.White);
                        }
                    }
                    break;

                case GameWorld.GameState.EnterScreen:
                    {
                        // The typed name is drawn 175 pixels left of and 12 pixels above screen
                        // center, over the EnterPanel.
                        spriteBatch.DrawString(GameWorld.GetInstance.BigFont, SubmitUser.Name, new Vector2((GameWorld.ScreenWidth / 2) - 175, (GameWorld.ScreenHeight / 2) - 12), Color.Black);
                    }
                    break;
                case GameWorld.GameState.Leaderboard:
                    {
                        int counter = 0;
                        for (int i = 0; i < Leaderboard.Scores.Count; i++)
                        {
                            counter++;
                            Vector2 stringSize = GameWorld.GetInstance.SmallFont.MeasureString(Leaderboard.Scores.ElementAt(i));
                            spriteBatch.DrawString(GameWorld.GetInstance.SmallFont, Leaderboard.Scores.ElementAt(i), new Vector2(670 - stringSize.X, 238 + (i * 38)), Color.White);
                            // Listing stops after the tenth row or once counter equals
                            // Leaderboard.Entries, whichever comes first. With 15 stored scores
                            // only the top 10 are drawn, right-aligned to x = 670.
                            if (counter == Leaderboard.Entries || counter == 10)
                                break;
                        }
                        counter = 0;
                    }
                    break;
                case GameWorld.GameState.Instructions:
                    {
                        // Text for the Instructions state; the panel and Back button come from
                        // Instructions().
                        spriteBatch.DrawString(GameWorld.GetInstance.SmallFont, "Movement: WASD", new Vector2(512, 200), Color.White);
                        spriteBatch.DrawString(GameWorld.GetInstance.SmallFont, "Shooting: Arrow keys", new Vector2(512, 240), Color.White);
                        break;
                    }
            }
        }
    }
}
