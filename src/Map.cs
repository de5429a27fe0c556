/*
 * Builds a tile map from a 2D grid of numbers and draws it. Generate turns each positive cell into
 * a size-by-size tile, sorts it into the floor or collision list and records the map's pixel
 * extent; Draw then renders both lists. Generate appends to the lists, so calling it twice keeps
 * the earlier tiles.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace MonsterApocalypse
{
    public class Map
    {
        private List<CollisionTiles> collisionTiles = new List<CollisionTiles>();
        private List<FloorTiles> floorTiles = new List<FloorTiles>();

        private int width;
        private int height;

        public List<CollisionTiles> CollisionTiles
        {
            get { return collisionTiles; }
        }

        public List<FloorTiles> FloorTiles
        {
            get { return floorTiles; }
        }

        public int Width
        {
            get { return width; }
        }
        public int Height
        {
            get { return height; }
        }

        public Map(){ }

        public void Generate(int[,] map, int size)
        {
            // The outer loop walks columns and the inner loop walks rows, with the grid indexed
            // [row, column]. A cell at row 1, column 2 with size 32 becomes a tile at (64, 32, 32,
            // 32).
            for (int x = 0; x < map.GetLength(1); x++)
            {
                for (int y = 0; y < map.GetLength(0); y++)
                {
                    int number = map[y, x];

                    // Zero and negative cells leave a gap. Values 1 to 4 become floor tiles, and
                    // anything larger becomes a collision tile.
                    if (number > 0)
                    {
                        if (number <= 4)
                            floorTiles.Add(new FloorTiles(number, new Rectangle(x * size, y * size, size, size)));
                        else
                            collisionTiles.Add(new CollisionTiles(number, new Rectangle(x * size, y * size, size, size)));

                        // Width is set from the last non-empty tile visited, whose x is always the
                        // largest, and height from the lowest one; for a 3-row, 4-column map with
                        // size 32 whose last column is filled, Width is 128.
                        width = (x + 1) * size;
                        height = Math.Max(height, (y + 1) * size);
                    }
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Collision tiles are drawn before floor tiles.
            foreach (CollisionTiles collisionTile in collisionTiles)
                collisionTile.Draw(spriteBatch);
            foreach (FloorTiles floorTile in floorTiles)
                floorTile.Draw(spriteBatch);
        }
    }
}
