// Stand-in for the game engine's static services and attributes: Time, Debug, Screen, Application,
// and the inspector attributes the scripts carry. Not the engine: written from what src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        /// <summary>Set by the host; 4:3 by default.</summary>
        public static int width = 1024, height = 768;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
        internal static void Reset() { width = 1024; height = 768; }
    }

    public static class Application
    {
        /// <summary>Addresses the scripts asked to open, in order.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static string version = "1.0";
        /// <summary>
        /// Records and prints the address instead of opening it, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Console.WriteLine("OpenURL " + url); }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    /// <summary>
    /// The limits are dropped here, while Unity's inspector clamps the field between them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
