// Stand-in for the game engine (not the engine itself): time, input, logging, scenes, animation,
// sound and UI state, written from how src/ calls them. Nothing is drawn and no sound is heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The fixed frame time the host steps with.
    /// </summary>
    public static class Time
    {
        public static float deltaTime => Host.deltaTime;
    }

    /// <summary>
    /// Keys and axes the host holds; down and up are true only in the frame they happen.
    /// </summary>
    public static class Input
    {
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);

        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));

        public static bool GetKeyUp(KeyCode key) => Host.keysUp.Contains(key);
    }

    /// <summary>
    /// The keys the scripts read.
    /// </summary>
    public enum KeyCode
    {
        None,
        Space,
        E,
        J
    }

    /// <summary>
    /// Log lines go to the console and to the host's list; rays are not drawn.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Host.logs.Add(message.ToString());
            Console.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }
    }

    /// <summary>
    /// Quit ends the host's loop.
    /// </summary>
    public static class Application
    {
        public static void Quit()
        {
            Host.quit = true;
        }
    }

    /// <summary>
    /// Keeps the bools and the triggers set, in order; setting a trigger sends its clip's events.
    /// </summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            if (Host.clipEvents.TryGetValue(name, out string[] events))
            {
                foreach (string method in events) Host.Send(gameObject, method, null);
            }
        }
    }

    /// <summary>
    /// Keeps whether it plays, how often Play was called and the one-shot clips.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public int playCount;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
            playCount++;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShots.Add(clip);
        }
    }

    /// <summary>
    /// A sound, known by name only.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// The camera's view size.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    /// <summary>
    /// A sprite; nothing is drawn.
    /// </summary>
    public class SpriteRenderer : Component
    {
    }

    /// <summary>
    /// A trail; nothing is drawn.
    /// </summary>
    public class TrailRenderer : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads the scenes the host added, at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (Host.scenes.ContainsKey(sceneName)) Host.pendingScene = sceneName;
            else Debug.Log($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A slider's value and lower end.
    /// </summary>
    public class Slider : Behaviour
    {
        public float value;
        public float minValue;
    }

    /// <summary>
    /// A UI image's fill.
    /// </summary>
    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }
}
