// A stand-in for the Unity engine: vectors, colours and the named placeholders for art and sound.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 left
        {
            get { return new Vector2(-1f, 0f); }
        }

        public static Vector2 right
        {
            get { return new Vector2(1f, 0f); }
        }

        public static Vector2 operator *(Vector2 v, float f)
        {
            return new Vector2(v.x * f, v.y * f);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward
        {
            get { return new Vector3(0f, 0f, 1f); }
        }
    }

    // Values are kept as given, not normalised
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return System.Math.Abs(f);
        }
    }

    // Missing art: a blank placeholder with a name
    public class Sprite : Object
    {
        /// <summary>
        /// Unity's Sprite has no public constructor taking a name; Sprite.Create builds one there.
        /// </summary>
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    // Missing sound: a blank placeholder with a name
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Only seven keys, numbered from 0, unlike Unity's KeyCode, whose values follow key codes
    /// (Return is 13).
    /// </summary>
    public enum KeyCode
    {
        Return,
        Escape,
        KeypadEnter,
        LeftArrow,
        RightArrow,
        LeftControl,
        Mouse0
    }
}
