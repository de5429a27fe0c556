using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MonsterApocalypse.Tests
{
    /// <summary>
    /// The one game of the test run: a fresh DABD.db, then the real GameWorld after its first frame.
    /// </summary>
    public static class TestGame
    {
        static readonly Lazy<GameWorld> game = new Lazy<GameWorld>(() =>
        {
            File.Delete("DABD.db");
            GameWorld world = GameWorld.GetInstance;
            world.RunOneFrame();
            FirstFrameState = GameWorld.gameState;
            FirstFrameElements = new List<UIElement>(world.UIElements);
            return world;
        });

        public static GameWorld World => game.Value;

        /// <summary>
        /// What the first frame left, whichever test starts the game.
        /// </summary>
        public static GameWorld.GameState FirstFrameState;
        public static List<UIElement> FirstFrameElements;

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                World.RunOneFrame();
            }
        }

        /// <summary>
        /// Runs one statement on DABD.db with its values as @p0, @p1...; returns the first column
        /// of the first row.
        /// </summary>
        public static object Scalar(string sql, params object[] values)
        {
            using (SQLiteConnection con = new SQLiteConnection(DatabaseConnection.CONNECTIONSTRING))
            {
                con.Open();
                SQLiteCommand command = new SQLiteCommand(sql, con);
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Ends the game in progress as the game does, then submits a name as the name screen does.
        /// </summary>
        public static Player NewGame(string name)
        {
            World._Player?.EndOfGame();
            World._Menu.Start();
            SubmitUser.Name = name;
            World._EnterNameScreen.SubmitName();
            Frames(1);
            return World._Player;
        }

        [DllImport("libX11.so.6")]
        static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")]
        static extern int XSync(IntPtr display, bool discard);
        [DllImport("libXtst.so.6")]
        static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);
        [DllImport("libXtst.so.6")]
        static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, ulong delay);
        [DllImport("libSDL2-2.0.so.0")]
        static extern void SDL_PumpEvents();

        static readonly Lazy<IntPtr> display = new Lazy<IntPtr>(() => XOpenDisplay(null));

        /// <summary>
        /// A left click at a point of the game window, made by the X server as a mouse makes it.
        /// SDL learns of it only from pumped events, which RunOneFrame does not pump.
        /// </summary>
        public static void Click(int x, int y)
        {
            Rectangle window = World.Window.ClientBounds;
            XTestFakeMotionEvent(display.Value, -1, window.X + x, window.Y + y, 0);
            MouseFrame();
            XTestFakeButtonEvent(display.Value, 1, true, 0);
            MouseFrame();
            XTestFakeButtonEvent(display.Value, 1, false, 0);
            MouseFrame();
        }

        static void MouseFrame()
        {
            XSync(display.Value, false);
            Thread.Sleep(20);
            SDL_PumpEvents();
            World.RunOneFrame();
        }
    }
}
