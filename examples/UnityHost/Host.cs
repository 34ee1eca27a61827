using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

namespace UnityHost
{
    /// <summary>The engine's part: a fresh player, scenes built in code, frames at the game's 40 a second.</summary>
    public static class Host
    {
        public const float FrameTime = 1f / 40f;

        /// <summary>A new run of the player: no objects, the game's statics as at process start,
        /// PlayerPrefs read from dataFolder.</summary>
        public static void Fresh(string dataFolder)
        {
            Engine.Reset();
            ResetStatics();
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

        private static void ResetStatics()
        {
            Quitted = false;
            string[] outside = { "UnityEngine", "BestHTTP", "anysdk" };
            foreach (Type type in typeof(GameGlobal).Assembly.GetTypes())
            {
                if (type.IsGenericTypeDefinition || type.Name.Contains('<') || outside.Any(n => type.Namespace?.StartsWith(n) == true)) continue;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                if (type.TypeInitializer == null) continue;
                // Reflection no longer runs a type initializer twice; a call from IL does.
                var rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
    }
}
