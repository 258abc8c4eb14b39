// Stand-in for the Unity player loop and its static services (Time, Input, Debug, Application, PlayerPrefs, JsonUtility, SceneManager).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The stand-in's own host calls: what the Unity player does between frames.</summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long here, unlike Unity, where deltaTime is measured from
        /// real frame times.
        /// </summary>
        public const float FrameTime = 1f / 64f;

        /// <summary>Steps frames: Time advances, Start runs before the first Update, then Update, due invokes and coroutines.</summary>
        public static void Step(int frames = 1)
        {
            for (int n = 0; n < frames; n++)
            {
                Time.frameCount++;
                Time.deltaTime = FrameTime * Time.timeScale;
                Time.time += Time.deltaTime;
                var behaviours = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
                foreach (var b in behaviours.Where(b => b.on && !b.started))
                {
                    b.started = true;
                    b.Call("Start");
                }
                foreach (var b in behaviours.Where(b => b.on && b.started))
                    b.Call("Update");
                foreach (var b in behaviours)
                    foreach (var invocation in b.invokes.ToArray())
                        while (!b.destroyed && invocation.time <= Time.time && b.invokes.Contains(invocation))
                        {
                            if (invocation.rate > 0f)
                                invocation.time += invocation.rate;
                            else
                                b.invokes.Remove(invocation);
                            b.Call(invocation.method);
                        }
                foreach (var b in behaviours)
                {
                    var routines = b.routines;
                    b.routines = new List<(System.Collections.IEnumerator, int)>();
                    foreach (var (routine, frame) in routines)
                        if (frame == Time.frameCount)
                            b.routines.Add((routine, frame));
                        else if (!b.destroyed && routine.MoveNext())
                            b.routines.Add((routine, Time.frameCount));
                }
            }
        }

        /// <summary>Ends every object and clears the engine's state, as a new run of the player starts.</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.all)
                foreach (var component in go.components)
                    component.destroyed = go.destroyed = true;
            GameObject.all.Clear();
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            Input.held.Clear();
            PlayerPrefs.DeleteAll();
            LightmapSettings.lightmaps = new LightmapData[0];
            Advertisements.Advertisement.gameId = null;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { UpArrow, DownArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>The stand-in's own call: holds or releases a key.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
                held.Add(key);
            else
                held.Remove(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// This only prints the URL, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    /// <summary>Holds its values for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key) => values.TryGetValue(key, out var value) ? value : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Ends every object that DontDestroyOnLoad does not keep.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // This stub loads no new scene and destroys the unkept root objects at once. Unity
            // finishes a single-mode load on the next frame and then creates the new scene's
            // objects.
            Debug.Log("LoadScene " + sceneBuildIndex);
            foreach (var go in GameObject.all.ToArray())
                if (!go.destroyed && !go.kept && go.transform.parent == null)
                    Object.Destroy(go);
        }
    }
}
