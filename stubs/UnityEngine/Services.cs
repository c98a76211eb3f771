// Stand-in for the Unity engine: saved settings, sound, sprites, input, the application and the UI
// widgets, only the members that src/ calls. No sound is made and nothing is drawn: what a script
// asked for is kept for a caller to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Kept in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public static float GetFloat(string p_Key, float p_Default)
        {
            return m_Values.TryGetValue(p_Key, out object p_Value) && p_Value is float p_Float ? p_Float : p_Default;
        }

        public static void SetFloat(string p_Key, float p_Value)
        {
            m_Values[p_Key] = p_Value;
        }

        public static int GetInt(string p_Key, int p_Default)
        {
            return m_Values.TryGetValue(p_Key, out object p_Value) && p_Value is int p_Int ? p_Int : p_Default;
        }

        public static void SetInt(string p_Key, int p_Value)
        {
            m_Values[p_Key] = p_Value;
        }

        public static void DeleteAll()
        {
            m_Values.Clear();
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// Makes no sound; each one-shot is kept in m_OneShots with its scale.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public readonly List<(AudioClip clip, float scale)> m_OneShots = new List<(AudioClip clip, float scale)>();
        private bool m_Paused;

        public void Play()
        {
            isPlaying = true;
            m_Paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            m_Paused = false;
        }

        public void Pause()
        {
            m_Paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= m_Paused;
            m_Paused = false;
        }

        public void PlayOneShot(AudioClip p_Clip, float p_VolumeScale = 1)
        {
            m_OneShots.Add((p_Clip, p_VolumeScale));
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static HashSet<KeyCode> m_Down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> m_Next = new HashSet<KeyCode>();

        /// <summary>
        /// Not Unity's: presses the key for the next frame.
        /// </summary>
        public static void Press(KeyCode p_Key)
        {
            m_Next.Add(p_Key);
        }

        public static bool GetKeyDown(KeyCode p_Key)
        {
            return m_Down.Contains(p_Key);
        }
    }

    /// <summary>
    /// Prints what is asked and keeps it in m_Quit and m_OpenedURL.
    /// </summary>
    public static class Application
    {
        public static bool m_Quit;
        public static string m_OpenedURL;

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            m_Quit = true;
        }

        public static void OpenURL(string p_URL)
        {
            Console.WriteLine("Application.OpenURL " + p_URL);
            m_OpenedURL = p_URL;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads nothing: prints the scene asked for and keeps its name in m_Loaded.
    /// </summary>
    public static class SceneManager
    {
        public static string m_Loaded;

        public static void LoadScene(string p_SceneName)
        {
            Console.WriteLine("SceneManager.LoadScene " + p_SceneName);
            m_Loaded = p_SceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
    }
}
