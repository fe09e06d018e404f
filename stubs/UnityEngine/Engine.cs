// Stand-in for UnityEngine's static services: Time, Input, KeyCode, Debug, Gizmos, Application,
// Mathf, Random, LayerMask and the Inspector attributes. Host sets time and input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// In this stub every frame lasts exactly 0.02 s, so time is frameCount × 0.02 (frame 50
        /// gives 1 s). In Unity, deltaTime varies with the frame rate.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float time => (float)(Host.frameCount * 0.02);
        public static int frameCount => Host.frameCount;
    }

    public enum KeyCode { Space = 32, B = 98, E = 101, R = 114, Mouse0 = 323, Mouse1 = 324 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

        internal static void Clear()
        {
            down.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    /// <summary>Editor drawing: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int value) => Math.Abs(value);
        public static int Clamp(int value, int min, int max) => Math.Min(Math.Max(value, min), max);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static int Min(params int[] values)
        {
            // In this stub an empty argument list throws an index error, whereas Unity returns 0.
            int min = values[0];
            foreach (int value in values) min = Math.Min(min, value);
            return min;
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
        /// <summary>Both bounds are included.</summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + rng.Next(0, 16777217) / 16777216f * (maxInclusive - minInclusive);
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
    }

    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class TextAreaAttribute : Attribute { }
    public sealed class MultilineAttribute : Attribute { public MultilineAttribute(int lines) { } }
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
