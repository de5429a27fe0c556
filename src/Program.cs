using System;

namespace MonsterApocalypse
{
#if WINDOWS || XBOX || LINUX
    public static class Program
    {
        [STAThread]
        private static void Main()
        {
            using (GameWorld game = GameWorld.GetInstance)
            {
                game.Run();
            }
        }
    }
#endif
}
