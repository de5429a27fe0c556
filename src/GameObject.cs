using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MonsterApocalypse
{
    /// <summary>
    /// Base for everything in GameWorld.gameObjects; Update, DoCollision and TileCollision do
    /// nothing here and are meant for subclasses.
    /// </summary>
    public class GameObject
    {
        protected Rectangle rectangle;
        protected Vector2 position;
        protected Texture2D sprite;
        protected string _spriteName;
        protected ContentManager content;
        protected float health;

        /// <summary>
        /// Gets and Sets health 
        /// </summary>
        public float Health
        {
            get { return health; }
            set { health = value; }
        }
        /// <summary>
        /// Gets a Rectangle of above object
        /// </summary>
        public virtual Rectangle CollisionBox
        {
            // Rebuilt from position and sprite size on each read, with the position truncated to
            // whole pixels. It needs sprite, which the constructor loads.
            get { return new Rectangle((int)position.X, (int)position.Y, sprite.Width, sprite.Height); }
        }
        /// <summary>
        /// Gets and Sets Position
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        public GameObject(string spriteName, Vector2 position, ContentManager content)
        {
            _spriteName = spriteName;
            this.content = content;
            this.position = position;

            // The texture is loaded on construction, so the asset must exist and content must be
            // ready before any object is built.
            sprite = content.Load<Texture2D>(_spriteName);

        }
        /// <summary>
        /// Returns true if area is in contact with otherObject
        /// </summary>
        public bool IsColliding(GameObject otherObject)
        {
            return this.CollisionBox.Intersects(otherObject.CollisionBox);
        }
        /// <summary>
        /// Collision between game objects
        /// </summary>
        public virtual void DoCollision(GameObject otherObject)
        {

        }
        /// <summary>
        /// Collision with tiles
        /// </summary>
        public virtual void TileCollision(Rectangle newRectangle, int xOffset, int yOffset)
        {

        }
        public virtual void Update(GameTime gameTime)
        {

        }
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // Drawn at scale 1 from the top-left corner, the same area CollisionBox reports.
            spriteBatch.Draw(sprite, position, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
        }
    }
}
