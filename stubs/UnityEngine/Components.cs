// Stand-in for the Unity engine: the built-in components the game's scripts use, as plain state,
// written from their calls. Host moves bodies and reports trigger overlaps; nothing is rendered
// or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    /// <summary>A non-kinematic body moves by its velocity each fixed step; its mass is 1.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddRelativeForce(Vector3 force) => velocity += transform.rotation * force * Time.fixedDeltaTime;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>Whether the world-aligned boxes around the two colliders overlap.</summary>
        internal bool Overlaps(BoxCollider other)
        {
            Vector3 d = other.Center() - Center(), a = Extents(), b = other.Extents();
            return Math.Abs(d.x) <= a.x + b.x && Math.Abs(d.y) <= a.y + b.y && Math.Abs(d.z) <= a.z + b.z;
        }

        Vector3 Center() => transform.position + transform.rotation * center;

        Vector3 Extents()
        {
            Vector3 x = transform.right * (size.x / 2), y = transform.up * (size.y / 2), z = transform.forward * (size.z / 2);
            return new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
        }
    }

    public class CapsuleCollider : Collider { }

    public class Animator : Behaviour
    {
        /// <summary>Every trigger set, in order, so it can be read back.</summary>
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = enabled;
        public void Stop() => isPlaying = false;
    }

    public class Canvas : Behaviour { }

    public class Camera : Behaviour { }

    public class Sprite : Object { }

    public class LineRenderer : Component
    {
        List<Vector3> points = new List<Vector3>();

        /// <summary>Grows with zero points and shrinks from the end, keeping the others.</summary>
        public int positionCount
        {
            get => points.Count;
            set
            {
                while (points.Count < value) points.Add(Vector3.zero);
                if (points.Count > value) points.RemoveRange(value, points.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];

        internal override Component Copy()
        {
            var copy = (LineRenderer)base.Copy();
            copy.points = points.ToList();
            return copy;
        }
    }

    /// <summary>Alive from its creation until stopped, or until its duration has passed when not looping.</summary>
    public class ParticleSystem : Component
    {
        public bool loop;
        public float duration = 1;
        readonly float born = Time.time;
        bool stopped;

        bool Alive => !stopped && (loop || Time.time - born < duration);

        ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };

        public bool IsAlive(bool withChildren = true) => Systems(withChildren).Any(p => p.Alive);

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren)) p.stopped = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}
