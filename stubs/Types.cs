// Stand-in for the Unity engine: maths, rendering, sound, animation and UI types, with the members
// that src/ calls and the few that the host part needs. Nothing is drawn and no sound is heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public struct Vector3Int
    {
        public int x, y, z;

        public Vector3Int(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3Int operator -(Vector3Int a, Vector3Int b) => new Vector3Int(a.x - b.x, a.y - b.y, a.z - b.z);
        public static implicit operator Vector3(Vector3Int v) => new Vector3(v.x, v.y, v.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360, s = Math.Sin(half) / Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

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
        public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The top is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        /// <summary>
        /// NextDouble is below 1, so the top is never returned here, while Unity's float Range
        /// includes it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    /// <summary>The host loads a shader by making it; Find gives the loaded one of that name.</summary>
    public class Shader : Object
    {
        static readonly List<Shader> loaded = new List<Shader>();

        public Shader(string name)
        {
            this.name = name;
            loaded.Add(this);
        }

        public static Shader Find(string name) => loaded.LastOrDefault(s => s && s.name == name);
    }

    public class Material : Object
    {
        /// <summary>
        /// The shader is ignored and kept nowhere, unlike Unity's Material, which holds it in its
        /// shader property.
        /// </summary>
        public Material(Shader shader) { }
        internal Material(Material source) : this((Shader)null) => name = source.name + " (Instance)";
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        Material[] slots = new Material[0];
        bool own;

        /// <summary>
        /// Only a setter here; Unity's material also has a getter, which gives the renderer its own
        /// copy.
        /// </summary>
        public Material material {
            set {
                var m = sharedMaterials;
                m[0] = value;
                sharedMaterials = m;
            }
        }

        /// <summary>The first read gives the renderer its own copies of its materials.</summary>
        public Material[] materials {
            get {
                if (!own) slots = slots.Select(m => m ? new Material(m) : m).ToArray();
                own = true;
                return sharedMaterials;
            }
            set => sharedMaterials = value;
        }

        public Material[] sharedMaterials {
            get => (Material[])slots.Clone();
            set => slots = (Material[])value.Clone();
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// Keeps only the name and the length in seconds; channels and the stream flag are ignored
        /// and the clip holds no samples.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>There is no sound device here: it writes out what it plays.</summary>
    public class AudioSource : Component
    {
        public float volume = 1, pitch = 1;
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"plays {clip.name}");
    }

    /// <summary>Nothing is animated here.</summary>
    public class Animator : Component
    {
        public void SetBool(string name, bool value) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.PostProcessing
{
    /// <summary>Replacement for the post-processing package's helper.</summary>
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) => Object.Destroy(obj);
    }
}
