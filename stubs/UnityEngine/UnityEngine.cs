// Stand-in for the Unity engine, which these machines lack: only the members that the game's
// scripts, the start (example/) and the tests call, doing the engine's plain part and no game logic.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Takes a GameObject out of the live ones; null is ignored.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject.live.Remove(obj as GameObject);
        }

        /// <summary>
        /// Keeps the GameObject when the next scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        /// <summary>
        /// The active live GameObjects (only GameObject is asked for here).
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.live.Where(o => o.activeSelf).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal bool kept;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The active live object with that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return live.Find(o => o.activeSelf && o.name == name);
        }

        /// <summary>
        /// Calls the parameterless method of that name, private ones too, on each component that has it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                component.GetType()
                    .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                    ?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// The state last played.
        /// </summary>
        public string playedState;

        public void Play(string stateName)
        {
            playedState = stateName;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class PolygonCollider2D : Behaviour
    {
    }

    /// <summary>
    /// Blank placeholders with a name.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class GUISkin : Object
    {
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return $"{x},{y} {width}x{height}";
        }
    }

    public static class Screen
    {
        public static int width => 1024;
        public static int height => 768;
    }

    public static class Time
    {
        /// <summary>
        /// Seconds of this frame, set by whoever runs it.
        /// </summary>
        public static float deltaTime;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        /// <summary>
        /// Halves round to the even number, as in Unity.
        /// </summary>
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f, MidpointRounding.ToEven);
        }
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    /// <summary>
    /// IMGUI: each call records what it draws in drawn; a click handed in for the pass goes to the
    /// first control whose rect holds it and is then used up.
    /// </summary>
    public static class GUI
    {
        public static GUISkin skin;
        public static readonly List<string> drawn = new List<string>();
        private static float clickX, clickY;
        private static bool clicked;
        private static string typed;

        /// <summary>
        /// Starts an OnGUI pass afresh, with a click at (x, y) and the text typed with it, or none.
        /// </summary>
        public static void NewPass(bool click, float x = 0, float y = 0, string text = "")
        {
            drawn.Clear();
            clicked = click;
            clickX = x;
            clickY = y;
            typed = text;
        }

        private static bool Hit(Rect r)
        {
            if (!clicked || clickX < r.x || clickY < r.y || clickX >= r.x + r.width || clickY >= r.y + r.height)
            {
                return false;
            }
            clicked = false;
            return true;
        }

        private static void Draw(string kind, string text, Rect r)
        {
            drawn.Add($"{kind} \"{text}\" at {r}");
        }

        public static void Box(Rect position, string text)
        {
            Draw("Box", text, position);
        }

        public static void Label(Rect position, string text)
        {
            Draw("Label", text, position);
        }

        public static void DrawTexture(Rect position, Texture2D image)
        {
            Draw("DrawTexture", image.name, position);
        }

        public static bool Button(Rect position, string text)
        {
            bool hit = Hit(position);
            Draw("Button", text, position);
            return hit;
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            value ^= Hit(position);
            Draw(value ? "Toggle on" : "Toggle off", text, position);
            return value;
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            if (Hit(position))
            {
                text += typed;
                text = text.Substring(0, Math.Min(text.Length, maxLength));
            }
            Draw("TextField", text, position);
            return text;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build index asked for in this frame, or -1.
        /// </summary>
        private static int requestedIndex = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            requestedIndex = sceneBuildIndex;
        }

        /// <summary>
        /// The end of a frame that asked for a scene: unloads the objects that DontDestroyOnLoad
        /// didn't keep and returns the build index to build, or -1 when none was asked.
        /// </summary>
        public static int FinishLoad()
        {
            int index = requestedIndex;
            requestedIndex = -1;
            if (index >= 0)
            {
                GameObject.live.RemoveAll(o => !o.kept);
            }
            return index;
        }
    }
}
