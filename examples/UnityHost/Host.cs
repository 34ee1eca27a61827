using System;
using System.IO;
using UnityEngine;

namespace UnityHost
{
    /// <summary>The engine's part: a fresh player, scenes built in code, frames at the game's 40 a second.</summary>
    public static class Host
    {
        public const float FrameTime = 1f / 40f;

        /// <summary>A new run of the player: no objects, PlayerPrefs read from dataFolder.</summary>
        public static void Fresh(string dataFolder)
        {
            Engine.Reset();
            Quitted = false;
            Engine.Configure(Path.Combine(AppContext.BaseDirectory, "Resources"), dataFolder);
            Engine.SceneBuilder = Scenes.Build;
        }

        /// <summary>Runs frames for the given game time; stops early when the game quits.</summary>
        public static void Wait(float seconds)
        {
            for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds / FrameTime)) && !Engine.QuitRequested; frame++)
                Engine.Step(FrameTime);
            if (Engine.QuitRequested && Engine.CurrentScene != null) Quit();
        }

        public static void Quit()
        {
            Engine.Shutdown();
            Engine.QuitRequested = false;
            Quitted = true;
        }

        public static bool Quitted { get; private set; }
    }
}
