/*
 * Each button polls the mouse, shades itself while hovered, and acts on a fresh left press inside
 * its sprite. What it does depends on the sprite name it was created with: it may change
 * GameWorld.gameState, call the menu, shop or name-entry screen, switch the player's spell, or
 * spawn a wave. The mouse states are static and shared by every button, and they are rotated once
 * per frame so that every button compares against the previous frame.
 */
using System;
using System.Linq;
using MonoGame.Framework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MonsterApocalypse
{
    public class Button : UIElement
    {
        /// <summary>
        /// The sprite name doubles as the action key in the switch below. A name that matches no
        /// case still highlights on hover but does nothing when clicked.
        /// </summary>
        string button;
        static MouseState oldState;
        static MouseState state;
        static TimeSpan stateTime;
        /// <summary>
        /// Set only by the constructor that takes a spell. It is what the "Buy" case passes to the
        /// shop.
        /// </summary>
        Spell spell;

        public Button(Vector2 position, string spriteName, Microsoft.Xna.Framework.Content.ContentManager content) : base(position, spriteName, content)
        {
            button = spriteName;
        }

        public Button(Vector2 position, string spriteName, Spell spell, Microsoft.Xna.Framework.Content.ContentManager content) : base(position, spriteName, content)
        {
            button = spriteName;
            this.spell = spell;
        }

        public override void Update(GameTime gameTime)
        {
            // Every button instance runs this check, so P pauses the game whenever any button is
            // being updated while in game.
            if (Keyboard.GetState().IsKeyDown(Keys.P) && GameWorld.gameState == GameWorld.GameState.InGame)
            {
                GameWorld.gameState = GameWorld.GameState.PauseMenu;
            }

            // The first button updated in a frame keeps the last frame's state as the old one, so
            // a press begun away from the buttons and then moved onto one is no click.
            if (gameTime.TotalGameTime != stateTime)
            {
                oldState = state;
                stateTime = gameTime.TotalGameTime;
            }
            // Buttons updated later in the same frame refresh state but leave oldState alone.
            state = Mouse.GetState();

            // Draw uses ElementCenter as its origin, so position is the sprite's centre.
            // Subtracting gives the top-left corner: for example, (400,300) minus (100,25) is
            // (300,275).
            Point clickPoint = (position - ElementCenter).ToPoint();

            Rectangle buttonRectangle = new Rectangle(clickPoint, sprite.Bounds.Size);
            if (buttonRectangle.Contains(state.Position))
            {
                renderColor = Color.LightSlateGray;
                // Fires only on the frame the button goes from released to pressed, so holding the
                // button down does not repeat the action.
                if (state.LeftButton == ButtonState.Pressed && oldState.LeftButton == ButtonState.Released)
                {
                    switch (button)
                    {
                        case "Start":
                            GameWorld.GetInstance._Menu.Start();
                            break;

                        case "Resume":
                            GameWorld.GetInstance._Menu.Resume();
                            break;

                        case "Instructions":
                            GameWorld.gameState = GameWorld.GameState.Instructions;
                            break;

                        case "Leaderboard":
                            GameWorld.gameState = GameWorld.GameState.Leaderboard;
                            break;

                        case "Back":
                            // Back returns to whichever menu opened the sub-screen: the pause menu
                            // while paused, otherwise the start menu.
                            if (Menu.isPaused == true)
                            {
                                GameWorld.gameState = GameWorld.GameState.PauseMenu;
                            }
                            else
                            {
                                GameWorld.gameState = GameWorld.GameState.StartMenu;
                            }

                            break;

                        case "Enter":
                            GameWorld.GetInstance._EnterNameScreen.SubmitName();
                            break;

                        case "Buy":
                            GameWorld.GetInstance._Shop.Buy(spell);
                            break;

                        case "StandardOrbButton":
                            // SwitchSpell adds the "Spells/" prefix and ignores spells the player
                            // does not own, so clicking a spell that is not owned leaves the
                            // current spell unchanged.
                            SpellFactory.GetInstance.SwitchSpell("Standard Orb");
                            break;

                        case "ArcaneButton":
                            SpellFactory.GetInstance.SwitchSpell("Arcane Orb");
                            break;

                        case "MoonButton":
                            SpellFactory.GetInstance.SwitchSpell("Moon Orb");
                            break;

                        case "NatureButton":
                            SpellFactory.GetInstance.SwitchSpell("Nature Orb");
                            break;

                        case "SpiritButton":
                            SpellFactory.GetInstance.SwitchSpell("Spirit Orb");
                            break;

                        case "ThunderButton":
                            SpellFactory.GetInstance.SwitchSpell("Thunder Bomb");
                            break;

                        case "NewWave":
                            // The state goes to InGame before the wave spawns, and WaveSpawned
                            // records that a wave is now active.
                            GameWorld.gameState = GameWorld.GameState.InGame;
                            EnemyFactory.GetInstance.EnemyWave();
                            GameWorld.WaveSpawned = true;
                            break;
                            
                    }
                }
            }
            else
            {
                renderColor = Color.White;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(sprite, position, null, renderColor, 0, ElementCenter, 1f, SpriteEffects.None, 0);
        }
    }
}
