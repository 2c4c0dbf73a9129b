// The host's part of Unity's player: boots the engine stand-in, builds scene 0 and runs the frames.
using System;
using System.Globalization;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Usage: Player [frames] (default 3000). Settings: UNITY_PERSISTENT_DATA_PATH, UNITY_PLATFORM,
    /// GAME_SERVER_URL. Runs until the game quits or the frames are spent; the only input is one
    /// touch once the logo is ready, the touch the logo waits for.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = 3000;
            if (args.Length > 0 && (!int.TryParse(args[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out frames) || frames < 0))
            {
                Console.Error.WriteLine("usage: Player [frames]");
                return 2;
            }

            Engine.EchoLog = true;
            Engine.Boot();
            Action<int> load = index =>
            {
                Console.WriteLine("player: scene " + index + " loaded");
                Scenes.Setup(index);
            };
            Engine.SceneLoaded += load;
            load(Lib.Scn._00Logo);

            bool touched = false;
            int frame = 0;
            for (; frame < frames && !Engine.QuitRequested; frame++)
            {
                if (!touched && LogoReady())
                {
                    touched = true;
                    Console.WriteLine("player: logo ready, touch");
                    Engine.Touch();
                }
                Engine.Step();
            }

            Console.WriteLine("player: " + frame + " frames, scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + (Engine.QuitRequested ? ", quit" : ""));
            return 0;
        }

        /// <summary>The logo is in and waits for a touch (read without creating a LogoManager).</summary>
        static bool LogoReady()
        {
            LogoManager logo = UnityEngine.Object.FindObjectOfType(typeof(LogoManager)) as LogoManager;
            return logo != null && logo._isReady;
        }
    }
}
