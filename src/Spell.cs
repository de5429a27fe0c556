/*
 * A GameObject used both as a shop item and as a flying projectile. The first constructor builds
 * the shop form at the origin with a database id and price. The second builds a projectile with a
 * direction and position, which Update moves along that direction each frame until a tile or an
 * enemy removes it.
 */
using Microsoft.Xna.Framework;

namespace MonsterApocalypse
{
    public class Spell : GameObject
    {
        private string name;
        private int damage;
        private int speed;
        private int firerate;
        private Vector2 direction;
        public SpellType Type;

        public int Price { get; private set; }
        public int spellId { get; private set; }
        /// <summary>
        /// Null while unowned, matching the shop query's "PlayerId is null" test; Shop.Buy sets it.
        /// </summary>
        public int? PlayerId { get; set; }


        public string Name
        {
            get
            {
                return name;
            }
            private set
            {
                name = value;
            }
        }

        public Vector2 Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        public int Damage
        {
            get { return damage; }
            set { damage = value; }
        }
        public int Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        public int Firerate
        {
            get { return firerate; }
            set { firerate = value; }
        }

        public Spell(int Id, string spriteName, SpellType type, int damage, int speed, int firerate, int price) : base(spriteName, Vector2.Zero, GameWorld.GetInstance.Content)
        {
            this.spellId = Id;
            // name holds the full sprite path, such as "Spells/" followed by the database name.
            this.name = spriteName;
            this.speed = speed;
            this.damage = damage;
            this.firerate = firerate;
            this.Type = type;
            this.Price = price;
            this.direction.Normalize();
        }

        public Spell(string spriteName, Vector2 direction, Vector2 position, SpellType type, int damage, int speed, int firerate)
            : base(spriteName, position, GameWorld.GetInstance.Content)
        {
            this.name = spriteName;
            this.speed = speed;
            this.damage = damage;
            this.firerate = firerate;
            this.Type = type;
            this.direction = direction;
            // Normalized so speed alone sets the pace: direction (0, 1) with speed 300 moves 150
            // pixels down in half a second.
            this.direction.Normalize();
        }

        public override void TileCollision(Rectangle newRectangle, int xOffset, int yOffset)
        {
            if (CollisionBox.Intersects(newRectangle))
            {
                GameWorld.GetInstance.RemoveObject(this);
            }
        }

        public override void DoCollision(GameObject otherObject)
        {
            if (otherObject is Enemy)
            {
                // Hits on anything that is not an Enemy are ignored. An enemy hit loses this
                // spell's damage, and the spell removes itself.
                otherObject.Health -= damage;
                GameWorld.GetInstance.RemoveObject(this);
            }
        }

        public override void Update(GameTime gameTime)
        {
            position += direction * (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);
        }

        /// <summary>
        /// Shop turns the database Type text into one of these names.
        /// </summary>
        public enum SpellType
        {
            All,
            Arcane,
            Nature,
            Element
        }
    }
}
