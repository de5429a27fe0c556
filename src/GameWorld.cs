/*
 * Runs the MonoGame loop for the whole game as one shared instance. Update reads exit and gameplay
 * keys, updates UI elements and game objects, and tests each object against the map's collision
 * tiles and every other object. It then applies queued removals, wave and state changes, and
 * merges objects queued by AddObject, including enemies from EnemyFactory's spawn threads. Because
 * objects enter and leave only through these buffers, gameObjects is never changed while it is
 * enumerated. Draw renders the map and objects through the camera transform, then the UI in screen
 * space, and the static gameState picks which menu routine GameStates runs each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;


namespace MonsterApocalypse
{
    public class GameWorld : Game
    {

        private Song soundtrack;
      

        /// <summary>
        /// Singleton pattern and GameState
        /// </summary>
        #region Singleton
        public enum GameState
        {
            StartMenu,
            PauseMenu,
            InGame,
            Shop,
            EnterScreen,
            Leaderboard,
            Instructions
        }

        /// <summary>
        /// Static and set to StartMenu by the constructor; Update, Draw and GameStates all branch
        /// on it every frame.
        /// </summary>
        public static GameState gameState;

        /// <summary>
        /// Guards the addObject and removeObject buffers as well as the singleton; it is a
        /// different object from EnemyFactory's own _lock.
        /// </summary>
        private static readonly object _lock = new object();
        private static GameWorld instance = null;

        public static GameWorld GetInstance
        {
            get
            {
                // Same double-checked locking as EnemyFactory; the first caller runs the
                // constructor, which sets up the graphics settings and initialises the database.
                if (instance == null)
                {
                    lock (_lock)
                    {
                        if (instance == null)
                        {
                            instance = new GameWorld();
                        }
                    }
                }
                return instance;
            }
        }
        #endregion
        public DatabaseConnection DBconnection = new DatabaseConnection();

        private static GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;

        public SpriteFont BigFont;
        public SpriteFont SmallFont;
        public static int ScreenWidth;
        public static int ScreenHeight;

        public static float DeltaTime;


        public List<GameObject> gameObjects = new List<GameObject>();
        public List<UIElement> UIElements = new List<UIElement>();

        private Texture2D collisionTexture;

        public Player _Player;

        public static Vector2 CameraPosition = new Vector2();

        public Map map;

        private Camera camera;

       

        private GameWorld()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // The chained assignment sets the back buffer and the static ScreenWidth to the same
            // 1200, which Draw later uses to place the start hint.
            ScreenWidth = graphics.PreferredBackBufferWidth = 1200;

            ScreenHeight = graphics.PreferredBackBufferHeight = 800;

            IsMouseVisible = true;

            gameState = GameState.StartMenu;

            // Runs here in the constructor, before Initialize or LoadContent.
            DBconnection.InitializeDatabase();

        }
        /// <summary>
        /// These field initialisers run before the constructor body; HeadsUpDisplay is replaced by
        /// a new HUD again in Initialize.
        /// </summary>
        public Menu _Menu = new Menu();
        public HUD HeadsUpDisplay = new HUD();
        public SubmitUser _EnterNameScreen = new SubmitUser();
        public Shop _Shop = new Shop();
        
        /// <summary>
        /// Based on ScreenSize
        /// </summary>
        public static Rectangle ScreenSize
        {
            // Reads the live viewport, so it only works once the graphics device exists.
            get { return graphics.GraphicsDevice.Viewport.Bounds; }
        }
        /// <summary>
        /// Objects queued for removal stay here until Update's next removal pass.
        /// </summary>
        private static List<GameObject> removeObject = new List<GameObject>();

        /// <summary>
        /// Filled by AddObject, possibly from spawn threads, and emptied under _lock when Update
        /// merges it into gameObjects.
        /// </summary>
        private static List<GameObject> addObject = new List<GameObject>();

        public static Leaderboard _Leaderboard = new Leaderboard();

        /// <summary>
        /// Singleton Collision
        /// </summary>
        #region Singleton Collision
        public void RemoveObject(GameObject go)
        {
            lock (_lock)
            {
                removeObject.Add(go);
            }
        }
        public void AddObject(GameObject go)
        {
            lock (_lock)
            {
                addObject.Add(go);
            }
        }
        #endregion
        /// <summary>
        /// Creates the map and the heads-up display
        /// </summary>
        protected override void Initialize()
        {
            // The map must exist here because LoadContent, which base.Initialize triggers, calls
            // map.Generate on it.
            map = new Map();
            HeadsUpDisplay = new HUD();
            base.Initialize();
            
        }
       

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            camera = new Camera(this.GraphicsDevice.Viewport);

            collisionTexture = Content.Load<Texture2D>("CollisionTexture");

            soundtrack = Content.Load<Song>("soundtrack");
            // The soundtrack starts as soon as content loads and loops because IsRepeating is set.
            MediaPlayer.Play(soundtrack);
            MediaPlayer.IsRepeating = true;

            #region Map2

            // Holds 25 rows of tile values, as written, which are handed to map.Generate.
            int[,] groundLayer = new int[,]
            {
                {5,6,7,8,5,6,7,8,7,6,8,6,7,5,6,8,7,6,5,7,8,5,6,8,6,7,5,8,6,5,8,6,7,6,5,8,6,7,5,6,7,8,5,6,8,6,7,8,5,6,7,5,6,5,8,7,8,6,8,7,6,8,5,6,7,5,8,6 },
                {8,2,3,1,4,3,2,1,4,2,3,4,1,3,1,2,4,3,1,2,3,4,2,3,4,1,4,3,2,1,3,2,4,3,2,1,4,1,3,1,4,3,1,2,1,4,2,3,4,1,3,1,2,3,4,2,4,1,2,2,1,3,1,4,1,2,1,5 },
                {7,1,2,3,2,4,1,2,3,4,1,2,3,4,2,3,1,2,4,3,2,1,3,2,1,4,2,1,3,2,4,3,1,4,1,2,3,4,3,2,3,2,2,1,4,1,2,4,1,3,1,2,4,1,3,4,1,2,4,2,3,1,2,1,3,4,2,7 },
                {8,2,3,1,4,3,2,1,4,2,3,4,1,3,1,2,4,3,1,2,3,4,2,3,4,1,4,3,2,1,3,2,4,3,2,1,4,1,3,1,4,3,1,2,1,4,2,3,4,1,3,1,2,3,4,2,4,1,2,2,1,3,1,4,1,2,1,5 },
                {5,1,2,3,2,4,1,2,3,4,1,2,3,4,2,3,1,2,4,3,2,1,3,2,1,4,2,1,3,2,4,3,1,4,1,2,3,4,3,2,3,2,2,1,4,1,2,4,1,3,1,2,4,1,3,4,1,2,4,2,3,1,2,1,3,4,2,8 },
                {7,2,3,1,4,3,2,1,4,2,3,4,1,3,1,2,4,3,1,2,3,4,2,3,4,1,4,3,2,1,3,2,4,3,2,1,4,1,3,1,4,3,1,2,1,4,2,3,4,1,3,1,2,3,4,2,4,1,2,2,1,3,1,4,1,2,1,6 },
                {8,1,2,3,2,4,1,2,3,4,1,2,3,4,2,3,1,2,4,3,2,1,3,2,1,4,2,1,3,2,4,3,1,4,1,2,3,4,3,2,3,2,2,1,4,1,2,4,1,3,1,2,4,1,3,4,1,2,4,2,3,1,2,1,3,4,2,7 },
                {6,2,3,1,4,3,2,1,4,2,3,4,1,3,1,2,4,3,1,2,3,4,2,3,4,1,4,3,2,1,3,2,4,3,2,1,4,1,3,1,4,3,1,2,1,4,2,3,4,1,3,1,2,3,4,2,4,1,2,2,1,3,1,4,1,2,1,6 },
                {5,1,2,3,2,4,1,2,3,4,1,2,3,4,2,3,1,2,4,3,2,1,3,2,1,4,2,1,3,2,4,3,1,4,1,2,3,4,3,2,3,2,2,1,4,1,2,4,1,3,1,2,4,1,3,4,1,2,4,2,3,1,2,1,3,4,2,5 },
                {8,2,3,1,4,3,2,1,4,2,3,4,1,3,1,2,4,3,1,2,3,4,2,3,4,1,4,3,2,1,3,2,4,3,2,1,4,1,3,1,4,3,1,2,1,4,2,3,4,1,3,1,2,3,4,2,4,1,2,2,1,3,1,4,1,2,1,8 },
                {7,1,2,3,2,4,1,2,3,4,1,2,3,4,2,3,1,2,4,3,2,1,3,2,1,4,2,1,3,2,4,3,1,4,1,2,3,4,3,2,3,2,2,1,4,1,2,4,1,3,1,2,4,1,3,4,1,2,4,2,3,1,2,1,3,4,2,6 },
                {8,2,3,1,4,3,2,1,4,2,3,4,1,3,1,2,4,3,1,2,3,4,2,3,4,1,4,3,2,1,3,2,4,3,2,1,4,1,3,1,4,3,1,2,1,4,2,3,4,1,3,1,2,3,4,2,4,1,2,2,1,3,1,4,1,2,1,7 },
                {6,1,2,3,2,4,1,2,3,4,1,2,3,4,2,3,1,2,4,3,2,1,3,2,1,4,2,1,3,2,4,3,1,4,1,2,3,4,3,2,3,2,2,1,4,1,2,4,1,3,1,2,4,1,3,4,1,2,4,2,3,1,2,1,3,4,2,8 },
                {5,2,3,1,4,3,2,1,4,2,3,4,1,3,1,2,4,3,1,2,3,4,2,3,4,1,4,3,2,1,3,2,4,3,2,1,4,1,3,1,4,3,1,2,1,4,2,3,4,1,3,1,2,3,4,2,4,1,2,2,1,3,1,4,1,2,1,5 },
                {8,1,2,3,2,4,1,2,3,4,1,2,3,4,2,3,1,2,4,3,2,1,3,2,1,4,2,1,3,2,4,3,1,4,1,2,3,4,3,2,3,2,2,1,4,1,2,4,1,3,1,2,4,1,3,4,1,2,4,2,3,1,2,1,3,4,2,6 },
                {7,2,3,1,4,3,2,1,4,2,3,4,1,3,1,2,4,3,1,2,3,4,2,3,4,1,4,3,2,1,3,2,4,3,2,1,4,1,3,1,4,3,1,2,1,4,2,3,4,1,3,1,2,3,4,2,4,1,2,2,1,3,1,4,1,2,1,8 },
                {5,1,2,3,2,4,1,2,3,4,1,2,3,4,2,3,1,2,4,3,2,1,3,2,1,4,2,1,3,2,4,3,1,4,1,2,3,4,3,2,3,2,2,1,4,1,2,4,1,3,1,2,4,1,3,4,1,2,4,2,3,1,2,1,3,4,2,5 },
                {8,2,3,1,4,3,2,1,4,2,3,4,1,3,1,2,4,3,1,2,3,4,2,3,4,1,4,3,2,1,3,2,4,3,2,1,4,1,3,1,4,3,1,2,1,4,2,3,4,1,3,1,2,3,4,2,4,1,2,2,1,3,1,4,1,2,1,7 },
                {7,1,2,3,2,4,1,2,3,4,1,2,3,4,2,3,1,2,4,3,2,1,3,2,1,4,2,1,3,2,4,3,1,4,1,2,3,4,3,2,3,2,2,1,4,1,2,4,1,3,1,2,4,1,3,4,1,2,4,2,3,1,2,1,3,4,2,8 },
                {6,2,3,1,4,3,2,1,4,2,3,4,1,3,1,2,4,3,1,2,3,4,2,3,4,1,4,3,2,1,3,2,4,3,2,1,4,1,3,1,4,3,1,2,1,4,2,3,4,1,3,1,2,3,4,2,4,1,2,2,1,3,1,4,1,2,1,6 },
                {8,1,2,3,2,4,1,2,3,4,1,2,3,4,2,3,1,2,4,3,2,1,3,2,1,4,2,1,3,2,4,3,1,4,1,2,3,4,3,2,3,2,2,1,4,1,2,4,1,3,1,2,4,1,3,4,1,2,4,2,3,1,2,1,3,4,2,7 },
                {5,2,3,1,4,3,2,1,4,2,3,4,1,3,1,2,4,3,1,2,3,4,2,3,4,1,4,3,2,1,3,2,4,3,2,1,4,1,3,1,4,3,1,2,1,4,2,3,4,1,3,1,2,3,4,2,4,1,2,2,1,3,1,4,1,2,1,5 },
                {6,1,2,3,2,4,1,2,3,4,1,2,3,4,2,3,1,2,4,3,2,1,3,2,1,4,2,1,3,2,4,3,1,4,1,2,3,4,3,2,3,2,2,1,4,1,2,4,1,3,1,2,4,1,3,4,1,2,4,2,3,1,2,1,3,4,2,7 },
                {7,2,3,1,4,3,2,1,4,2,3,4,1,3,1,2,4,3,1,2,3,4,2,3,4,1,4,3,2,1,3,2,4,3,2,1,4,1,3,1,4,3,1,2,1,4,2,3,4,1,3,1,2,3,4,2,4,1,2,2,1,3,1,4,1,2,1,8 },
                {5,6,7,8,5,6,7,8,7,6,8,6,7,5,6,8,7,6,5,7,8,5,6,8,6,7,5,8,6,5,8,6,7,6,5,8,6,7,5,6,7,8,5,6,8,6,7,8,5,6,7,5,6,5,8,7,8,6,8,7,6,8,5,6,7,5,8,6 }
            };

            map.Generate(groundLayer, 36);

            #endregion

            BigFont = Content.Load<SpriteFont>("font1");
            SmallFont = Content.Load<SpriteFont>("font2");

        }

        protected override void UnloadContent()
        { 
        }
        public static bool WaveSpawned = false;
        /// <summary>
        /// Update method everything happens here.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // Seconds since the last frame, for example about 0.0167 at 60 frames per second, kept
            // in a static field.
            DeltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Allows the game to exit
            GamePadState state = GamePad.GetState(PlayerIndex.One);
            KeyboardState keyboardState = Keyboard.GetState();

            // Either the gamepad Back button or Escape closes the game from any state.
            if (state.Buttons.Back == ButtonState.Pressed || keyboardState.IsKeyDown(Keys.Escape))
                Exit();

            // Outside gameplay, or before a player exists, the camera follows the origin instead
            // of the player.
            if(_Player == null || gameState != GameState.InGame)
            {
                CameraPosition = Vector2.Zero;
            } else
            {
                CameraPosition = _Player.Position;
            }

            

            // The for loop rereads Count on each pass, so elements appended during this loop are
            // also updated this frame.
            for (int i = 0; i < UIElements.Count; i++)
            {
                UIElements[i].Update(gameTime);
            }

            // foreach throws if gameObjects changes while it runs, so objects are added and
            // removed only through the buffers applied below.
            foreach (GameObject go in gameObjects)
            {
                go.Update(gameTime);

                foreach(CollisionTiles obj in map.CollisionTiles)
                {
                    go.TileCollision(obj.Rectangle, map.Width, map.Height);
                }

                // Each ordered pair is tested, so when A and B overlap both A.DoCollision(B) and
                // B.DoCollision(A) run; with n objects that is n*(n-1) tests, for example 90 for
                // 10.
                foreach (GameObject go2 in gameObjects)
                {
                    if (go != go2)
                    {
                        if (go.IsColliding(go2))
                        {
                            go.DoCollision(go2);
                        }
                    }
                }
            }

            // Removals wait until all updates and collisions are done, so an object removed
            // mid-frame still finishes this frame's pass.
            foreach (GameObject go in removeObject)
            {
                gameObjects.Remove(go);
            }
            removeObject.Clear();

            if (gameState == GameState.InGame)
            { 

                // A wave ends when its counter is zero after Space has started it; waves 1 to 4
                // then open the shop and clear WaveSpawned so Space can start the next.
                if (EnemyFactory.EnemyCounter == 0 && WaveSpawned == true && EnemyFactory.waveId < 5)
                {
                    WaveSpawned = false;
                    gameState = GameState.Shop;
                }
                // Once wave 5 has been loaded, a zero counter ends the game.
                if(EnemyFactory.waveId == 5 && EnemyFactory.EnemyCounter == 0)
                {
                    _Player.EndOfGame();
                }
                keyboardState = Keyboard.GetState();
                // WaveSpawned blocks repeats while Space is held; EnemyWave sets EnemyCounter
                // before it returns, so for a wave with enemies the check above does not see zero
                // on the next frame.
                if (keyboardState.IsKeyDown(Keys.Space) == true && WaveSpawned == false)
                {
                    EnemyFactory.GetInstance.EnemyWave();
                    WaveSpawned = true;
                }
                

                keyboardState = Keyboard.GetState();
                // GameStates runs below, so the pause routine starts in this same frame.
                if (keyboardState.IsKeyDown(Keys.P) == true)
                {
                    gameState = GameState.PauseMenu;
                }

            }

            // Spawn threads may be adding at this moment, so the merge and the clear take the same
            // lock.
            lock (_lock)
            {
                // Merged after collisions, so new objects, spawned enemies included, first update
                // and collide on the next frame.
                gameObjects.AddRange(addObject);
                addObject.Clear();
            }
            // Runs after the state changes above, so a switch to Shop or PauseMenu takes effect in
            // this frame.
            GameStates();

            camera.Update(CameraPosition, map.Width, map.Height);

            HeadsUpDisplay.Update(gameTime);
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws everything onto screen
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // World pass: the camera transform shifts the map and objects by the camera position.
            spriteBatch.Begin(transformMatrix: camera.Transform);

            if (Menu.isPaused == false)
            {
                map.Draw(spriteBatch);
            }
            // Objects are drawn only in game, though Update runs them in every state.
            if (gameState == GameState.InGame)
            {
                foreach (GameObject go in gameObjects)
                {
                    go.Draw(spriteBatch);
                    
                }
            }   
            spriteBatch.End();

            // Second pass without a transform, so UI, menu and HUD are drawn in screen coordinates
            // on top of the world.
            spriteBatch.Begin();

            for (int i = 0; i < UIElements.Count; i++)
            {
                UIElements[i].Draw(spriteBatch);
            }

            _Menu.Draw(spriteBatch);

            HeadsUpDisplay.Draw(spriteBatch);
            // Shown until the first Space press raises waveId above 0; on the 1200 by 800 screen
            // the text starts at (300, 400).
            if(gameState == GameState.InGame && EnemyFactory.waveId == 0)
            {
                spriteBatch.DrawString(BigFont, "Press Space To start first enemy wave", new Vector2(ScreenWidth/4, ScreenHeight/2), Color.White);
            }
            spriteBatch.End();

            base.Draw(gameTime);
        }

        #region GameStates
        /// <summary>
        /// Sets the current gamestate
        /// </summary>
        public void GameStates()
        {
            // Each menu routine is called on every frame the state holds, not once on entry.
            switch (gameState)
            {
                case GameState.EnterScreen:
                    _Menu.EnterName();
                    break;
                case GameState.StartMenu:
                    _Menu.StartMenu();
                    break;
                case GameState.PauseMenu:
                    _Menu.PauseMenu();
                    break;
                // While in game this runs every frame, so UIElements stays empty and the pause and
                // shop flags are reset each frame before HeadsUpDisplay.SpellMenu runs.
                case GameState.InGame:
                    UIElements.Clear();
                    Menu.isPaused = false;
                    Shop.ShopLoaded = false;
                    HeadsUpDisplay.SpellMenu();
                    break;
                case GameState.Shop:
                    _Menu.SpellShop();
                    break;
                case GameState.Leaderboard:
                    _Menu.GetLeaderboard();
                    break;
                case GameState.Instructions:
                    _Menu.Instructions();
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Initialize a new game
        /// </summary>
        public void InizializeGame()
        {
            // Clears the previous run's objects; the add reads _Player only after
            // Player.CreatePlayer, so the list takes whatever that call leaves in the field.
            gameObjects.Clear();
            Player.CreatePlayer();
            gameObjects.Add(_Player);
            SpellFactory.GetInstance.LoadStandardSpell();
            // The state switches last, once the player and standard spell are in place.
            gameState = GameState.InGame;
        }


        #region Debug methode
        private void DrawCollisionBox(GameObject go)
        {
            // Outlines the box with four one-pixel strips; for a box at (10, 20) sized 32 by 48,
            // the bottom strip lies at y 68 and the right strip at x 42.
            Rectangle CollisionBox = go.CollisionBox;

            Rectangle top = new Rectangle(CollisionBox.X, CollisionBox.Y, CollisionBox.Width, 1);
            Rectangle buttom = new Rectangle(CollisionBox.X, CollisionBox.Y + CollisionBox.Height, CollisionBox.Width, 1);
            Rectangle right = new Rectangle(CollisionBox.X + CollisionBox.Width, CollisionBox.Y, 1, CollisionBox.Height);
            Rectangle left = new Rectangle(CollisionBox.X, CollisionBox.Y, 1, CollisionBox.Height);

            spriteBatch.Draw(collisionTexture, top, null, Color.Red, 0f, Vector2.Zero, SpriteEffects.None, 1f);
            spriteBatch.Draw(collisionTexture, buttom, null, Color.Red, 0f, Vector2.Zero, SpriteEffects.None, 1f);
            spriteBatch.Draw(collisionTexture, right, null, Color.Red, 0f, Vector2.Zero, SpriteEffects.None, 1f);
            spriteBatch.Draw(collisionTexture, left, null, Color.Red, 0f, Vector2.Zero, SpriteEffects.None, 1f);
        }
        #endregion
    }
}
