// Stand-in for the Unity engine's physics queries and bodies: Physics, Collider, WheelCollider,
// RaycastHit, Rigidbody, ForceMode, and Camera's viewport rays. Colliders are axis-aligned boxes;
// bodies keep the velocity that forces give them and nothing integrates it.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An axis-aligned box of the given size, centred on its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size;

        Vector3 Min => transform.position - size / 2;
        Vector3 Max => transform.position + size / 2;

        // Distance along the ray to where it enters the box, or infinity. A ray that starts
        // inside leaves it without a hit.
        internal float Entry(Ray ray)
        {
            Vector3 min = Min, max = Max;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            bool inside = true;
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                inside &= o[i] > lo[i] && o[i] < hi[i];
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return float.PositiveInfinity;
                    continue;
                }
                float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return !inside && near <= far ? near : float.PositiveInfinity;
        }

        internal float DistanceTo(Vector3 p)
        {
            Vector3 min = Min, max = Max;
            var closest = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
            return Vector3.Distance(p, closest);
        }
    }

    public class WheelCollider : Collider
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static Collider[] Colliders(int layerMask) => Host.objects
            .Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
            .SelectMany(o => o.components.OfType<Collider>()).ToArray();

        /// <summary>The nearest collider on the mask within maxDistance along the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            foreach (var c in Colliders(layerMask))
            {
                float d = c.Entry(ray);
                if (d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders(~0).Where(c => c.DistanceTo(position) <= radius).ToArray();
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Impulse) force /= mass;
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) force *= Time.deltaTime;
            velocity += force;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect = 16f / 9;

        /// <summary>The ray from the camera through a viewport point: (0, 0) bottom left, (1, 1) top right.</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var local = new Vector3((position.x * 2 - 1) * h * aspect, (position.y * 2 - 1) * h, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
