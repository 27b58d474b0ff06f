// Stand-in for the Unity engine, written from this game's calls; it is not the engine's code.
// Scenes are built in code by the host, which registers them by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;

        public static string activeScene { get; internal set; }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // The load happens at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
}
