// Plain stand-in for the Unity engine: vectors, rect, colour, Mathf and Random.
using System;

namespace UnityEngine {

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) {
            return new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t));
        }

        public static Vector2 ClampMagnitude(Vector2 vector, float maxLength) {
            return vector.magnitude > maxLength ? vector / (vector.magnitude / maxLength) : vector;
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Rect {
        public float width, height;
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b) {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }

        public static Color blue => new Color(0f, 0f, 1f);
        public static Color black => new Color(0f, 0f, 0f);
        public static Color white => new Color(1f, 1f, 1f);
        public static Color yellow => new Color(1f, 0.92f, 0.016f);
        public static Color red => new Color(1f, 0f, 0f);
        public static Color cyan => new Color(0f, 1f, 1f);
        public static Color green => new Color(0f, 1f, 0f);
        public static Color magenta => new Color(1f, 0f, 1f);
    }

    public static class Mathf {
        public static float Lerp(float a, float b, float t) {
            return a + (b - a) * Clamp(t, 0f, 1f);
        }

        public static float Clamp(float value, float min, float max) {
            return Math.Min(Math.Max(value, min), max);
        }

        public static float Abs(float f) {
            return Math.Abs(f);
        }

        public static int RoundToInt(float f) {
            return (int)Math.Round(f);
        }
    }

    public static class Random {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// Unity's float Range can return max; this stub's never does, as NextDouble stays below 1.
        /// </summary>
        public static float Range(float min, float max) {
            return min + (float)random.NextDouble() * (max - min);
        }

        // Maximum is exclusive
        public static int Range(int min, int max) {
            return random.Next(min, max);
        }
    }
}
