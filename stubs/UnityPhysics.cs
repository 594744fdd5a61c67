// Stand-in for the Unity engine's 2D physics and particles (Physics2D, colliders, Rigidbody2D,
// SpringJoint2D, ParticleSystem): no simulation. Bodies keep velocity and forces add to it;
// positions move only when code or the host sets them, and contacts come from the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Collider2D : Behaviour
    {
        internal virtual bool Meets(Vector2 point, float radius) => ((Vector2)transform.position - point).magnitude <= radius;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Meets(Vector2 point, float r) => ((Vector2)transform.position - point).magnitude <= r + radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override bool Meets(Vector2 point, float r)
        {
            Vector3 c = transform.position;
            float nx = Mathf.Clamp(point.x, c.x - size.x / 2, c.x + size.x / 2);
            float ny = Mathf.Clamp(point.y, c.y - size.y / 2, c.y + size.y / 2);
            return (new Vector2(nx, ny) - point).magnitude <= r;
        }
    }

    public class CapsuleCollider2D : BoxCollider2D { }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        /// <summary>An active, enabled collider on a layer in the mask whose shape meets the circle, else null.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
            => Engine.SceneObjects().Where(g => g.activeInHierarchy && (layerMask >> g.layer & 1) == 1)
                .SelectMany(g => g.components.OfType<Collider2D>())
                .FirstOrDefault(c => c.enabled && !c.destroyed && c.Meets(point, radius));

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(key); else ignored.Remove(key);
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
            => ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.deltaTime;
        }
        public void MoveRotation(float angle) => transform.eulerAngles = new Vector3(0, 0, angle);
    }

    public class SpringJoint2D : Behaviour
    {
        public bool enableCollision;
        public Vector2 connectedAnchor;
    }

    public struct ParticleCollisionEvent
    {
        public Vector3 intersection;
    }

    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        /// <summary>Seconds a play lasts before the system stops by itself; 0 plays until Stop.</summary>
        public float duration;
        bool playing;
        float startedAt;

        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() => playing = false;
        public bool isPlaying => playing && (duration <= 0 || Time.time - startedAt < duration);
        public bool isStopped => !isPlaying;
        internal override void Activated() { if (playOnAwake) Play(); }
    }

    public static class ParticlePhysicsExtensions
    {
        /// <summary>One collision event, at the hit object's position.</summary>
        public static int GetCollisionEvents(ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            collisionEvents.Add(new ParticleCollisionEvent { intersection = go.transform.position });
            return 1;
        }
    }
}
