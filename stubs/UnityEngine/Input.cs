// Stand-in for the Unity engine, written from this game's calls; it is not the engine's code.
// The host sets the mouse and keys between frames.
using System;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape,
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        private static bool mouseButton;
        private static bool mouseButtonDown;
        private static KeyCode keyDown;

        public static void SetMouseButton(bool held)
        {
            mouseButtonDown = held && !mouseButton;
            mouseButton = held;
        }

        public static void PressKey(KeyCode key)
        {
            keyDown = key;
        }

        public static bool GetMouseButton(int button) => button == 0 && mouseButton;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;

        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;

        internal static void EndFrame()
        {
            mouseButtonDown = false;
            keyDown = KeyCode.None;
        }
    }

    // The loudspeaker: a line for each sound.
    public class AudioSource : Component
    {
        public void Play()
        {
            Console.WriteLine($"[sound] {gameObject.name} plays");
        }
    }

    public static class Application
    {
        public static bool hasQuit { get; internal set; }

        public static void Quit()
        {
            hasQuit = true;
        }
    }
}
