// Stand-in for the Unity engine (not Unity's code): vectors, colours, sprites, frame time, the host-held
// input, random numbers, the log and the application's end.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
    }

    /// <summary>A placeholder for missing art: only its name.</summary>
    public class Sprite : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float segundos;

        public WaitForSeconds(float seconds)
        {
            segundos = seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60, unlike Unity's measured frame time, so one second is exactly 60 frames.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { Space, Alpha1, E, J, K, R }

    public static class Input
    {
        /// <summary>The horizontal axis the host holds: -1, 0 or 1.</summary>
        public static float eixo;
        /// <summary>The keys the host pressed in this frame.</summary>
        public static readonly HashSet<KeyCode> teclas = new HashSet<KeyCode>();

        /// <summary>
        /// Jumps straight to the held value, where Unity's Horizontal axis eases toward it.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? eixo : 0;

        public static bool GetKeyDown(KeyCode key) => teclas.Contains(key);
    }

    public static class Random
    {
        public static System.Random gerador = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => gerador.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting; in Unity a built player closes.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}
