// Stand-in of the Unity engine (no registry serves it): bodies move by their velocity each frame,
// with no gravity and no collision response; axis-aligned boxes give triggers and ray hits.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public RigidbodyConstraints constraints;
        Vector3 force, torque;

        // Force is spread over the next step, Impulse changes the velocity at once.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) velocity += force / mass;
            else this.force += force;
        }

        /// <summary>
        /// Unity turns torque into spin through the body's inertia tensor, while this stub divides
        /// by mass both here and in Step.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) angularVelocity += torque / mass;
            else this.torque += torque;
        }

        /// <summary>
        /// The body moves at once here, while Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;

        internal void Step(float deltaTime)
        {
            velocity += force / mass * deltaTime;
            angularVelocity += torque / mass * deltaTime;
            force = torque = Vector3.zero;
            if (constraints == RigidbodyConstraints.FreezeAll) return;
            transform.position += velocity * deltaTime;
            transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * deltaTime / Mathf.Deg2Rad, angularVelocity) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    // An axis-aligned box at the object's position plus center.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 min => transform.position + center - size / 2;
        internal Vector3 max => transform.position + center + size / 2;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        /// <summary>
        /// Only the hit object itself is searched, while Unity's RaycastHit.rigidbody also gives a
        /// body attached on a parent.
        /// </summary>
        public Rigidbody rigidbody => collider.GetComponent<Rigidbody>();
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Colliders() => Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled).ToList();

        static bool Overlap(BoxCollider a, BoxCollider b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;

        // Moves the bodies, then sends OnTriggerEnter and OnTriggerExit to both objects of each pair
        // of a body's collider and a trigger that start or stop overlapping.
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Step(deltaTime);
            List<BoxCollider> colliders = Colliders();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (BoxCollider a in colliders.Where(c => c.GetComponent<Rigidbody>() != null))
            {
                foreach (BoxCollider t in colliders.Where(c => c.isTrigger && c.gameObject != a.gameObject && Overlap(a, c))) now.Add((a, t));
            }
            foreach ((BoxCollider a, BoxCollider t) in now.Except(touching).ToList())
            {
                Host.Send(a.gameObject, "OnTriggerEnter", t);
                Host.Send(t.gameObject, "OnTriggerEnter", a);
            }
            foreach ((BoxCollider a, BoxCollider t) in touching.Except(now).Where(p => colliders.Contains(p.Item1) && colliders.Contains(p.Item2)).ToList())
            {
                Host.Send(a.gameObject, "OnTriggerExit", t);
                Host.Send(t.gameObject, "OnTriggerExit", a);
            }
            touching = now;
        }

        // The nearest enabled box that the ray enters within maxDistance; boxes holding the origin
        // are not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float nearest = maxDistance;
            foreach (BoxCollider c in Colliders())
            {
                float enter = 0, exit = float.MaxValue;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z }, lo = { c.min.x, c.min.y, c.min.z }, hi = { c.max.x, c.max.y, c.max.z };
                bool inside = true;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    inside &= o[i] > lo[i] && o[i] < hi[i];
                    if (dir[i] == 0)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) enter = float.MaxValue;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                if (!inside && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { collider = c, distance = enter };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
