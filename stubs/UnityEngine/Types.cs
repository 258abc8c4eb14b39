// Stand-in for Unity's value types, assets, rendering, physics and animation members, attributes and Android bridge that the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    /// <summary>A blank placeholder for art.</summary>
    public class Sprite : Object { }
    public class Texture2D : Object { }

    /// <summary>Keeps the values set on it, so they can be read back.</summary>
    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public Vector2 mainTextureOffset;
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out var value) ? value : 0f;
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        /// <summary>
        /// Ids here are handed out as 0, 1, 2, … in the order names are first asked for; Unity
        /// assigns its own values.
        /// </summary>
        public static int PropertyToID(string name) => ids.TryGetValue(name, out var id) ? id : ids[name] = ids.Count;
    }

    public class Renderer : Component
    {
        public Material material;
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset;
    }

    public class LightmapData
    {
        public Texture2D lightmapColor;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7f;
        public Vector3 angularVelocity;

        /// <summary>Acceleration mode: the torque changes angularVelocity over the frame's time, capped by maxAngularVelocity.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // The mode argument is ignored, and the torque is added in world axes at once. Unity
            // applies a relative torque in the body's local space during the physics step.
            angularVelocity += torque * Time.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    /// <summary>
    /// These attributes drop their header, height and tooltip, which Unity keeps in public fields
    /// for the inspector.
    /// </summary>
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8f) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }

    public class ContextMenuAttribute : Attribute
    {
        public readonly string menuItem;
        public ContextMenuAttribute(string itemName) { menuItem = itemName; }
    }

    public delegate void AndroidJavaRunnable();

    /// <summary>Prints each Java call it is asked to make; a runnable handed over is run, as the UI thread would.</summary>
    public class AndroidJavaObject
    {
        readonly string name;
        public AndroidJavaObject(string className, params object[] args) { name = className; }

        public void Call(string methodName, params object[] args)
        {
            Print(methodName, args);
            foreach (var runnable in args.OfType<AndroidJavaRunnable>())
                runnable();
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return Result<T>(methodName);
        }

        public T GetStatic<T>(string fieldName) => Result<T>(fieldName);

        void Print(string methodName, object[] args) => Console.WriteLine($"Java: {name}.{methodName}({string.Join(", ", args)})");
        T Result<T>(string member) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name + "." + member) : default;
        public override string ToString() => name;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
