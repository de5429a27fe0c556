/*
 * Builds a translation matrix that centres the view on a followed position but clamps that centre
 * so the view stays inside a map from 0 to xOffset by 0 to yOffset. Update must run before
 * Transform is read in a frame.
 */
using MonoGame.Framework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonsterApocalypse
{
    public class Camera
    {
        Matrix transform;
        Vector2 center;
        Viewport viewport;

        public Matrix Transform
        {
            get { return transform; }
        }

        public Vector2 Center
        {
            get { return center; }
            set { center = value; }
        }

        public Camera(Viewport newViewport)
        {
            viewport = newViewport;

        }

        /// <summary>
        /// Example with an 800-wide viewport and xOffset 2000: X 100 clamps to 400, X 1900 clamps
        /// to 1600, and X 1000 stays 1000. The low clamp is tested first, so it wins when the map
        /// is narrower than the viewport.
        /// </summary>
        public void Update(Vector2 position, int xOffset, int yOffset)
        {
            if (position.X < viewport.Width / 2)
            {
                center.X = viewport.Width / 2;
            }
            else if (position.X > xOffset - viewport.Width / 2)
            {
                center.X = xOffset - viewport.Width / 2;
            }
            else
            {
                center.X = position.X;
            }

            if (position.Y < viewport.Height / 2)
            {
                center.Y = viewport.Height / 2;
            }
            else if (position.Y > yOffset - viewport.Height / 2)
            {
                center.Y = yOffset - viewport.Height / 2;
            }
            else
            {
                center.Y = position.Y;
            }

            // Shifts the world so that center lands in the middle of the screen. A centre X of
            // 1000 with width 800 gives a shift of -600.
            transform = Matrix.CreateTranslation(new Vector3(-center.X + viewport.Width / 2, -center.Y + viewport.Height / 2, 0));
        }
    }
}
