// Stand-in for the Unity engine's physics and camera (not Unity's code). Every collider acts as a
// trigger; boxes stay aligned with the world axes and centred on their object.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        /// <summary>Moves the agents and the bodies (gravity 9.81 down), then sends the triggers.</summary>
        internal static void Step()
        {
            foreach (NavMeshAgent agent in Host.Live<NavMeshAgent>())
            {
                agent.Step();
            }
            foreach (Rigidbody body in Host.Live<Rigidbody>())
            {
                if (body.useGravity)
                {
                    body.velocity.y -= 9.81f * Time.deltaTime;
                }
                body.transform.position += body.velocity * Time.deltaTime;
            }
            Host.Triggers();
        }

        internal static bool Overlap(Collider a, Collider b)
        {
            if (a is BoxCollider && b is BoxCollider)
            {
                Vector3 d = a.transform.position - b.transform.position, s = (Size(a) + Size(b)) / 2;
                return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
            }
            if (a is BoxCollider)
            {
                (a, b) = (b, a);
            }
            SphereCollider sphere = (SphereCollider)a;
            Vector3 c = sphere.transform.position;
            return Vector3.Distance(c, b is BoxCollider ? Closest(b, c) : b.transform.position) < sphere.radius + (b is SphereCollider other ? other.radius : 0);
        }

        static Vector3 Size(Collider box) { return ((BoxCollider)box).size; }

        static Vector3 Closest(Collider box, Vector3 p)
        {
            Vector3 c = box.transform.position, h = Size(box) / 2;
            return new Vector3(Math.Clamp(p.x, c.x - h.x, c.x + h.x), Math.Clamp(p.y, c.y - h.y, c.y + h.y), Math.Clamp(p.z, c.z - h.z, c.z + h.z));
        }

        /// <summary>The nearest collider in front of the ray's origin, and where the ray enters it.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            // Every live collider is tested, with no layer filtering, unlike Unity's default mask,
            // which skips the Ignore Raycast layer. Only point and collider are filled in hitInfo.
            foreach (Collider collider in Host.Live<Collider>())
            {
                float t = collider is BoxCollider ? EnterBox(ray, collider) : EnterSphere(ray, (SphereCollider)collider);
                if (t >= 0 && t < nearest)
                {
                    nearest = t;
                    hitInfo.point = ray.origin + ray.direction * t;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }

        static float EnterSphere(Ray ray, SphereCollider sphere)
        {
            Vector3 m = ray.origin - sphere.transform.position;
            float b = Vector3.Dot(m, ray.direction), c = Vector3.Dot(m, m) - sphere.radius * sphere.radius;
            return b * b - c < 0 ? -1 : -b - MathF.Sqrt(b * b - c);
        }

        static float EnterBox(Ray ray, Collider box)
        {
            Vector3 c = box.transform.position, h = Size(box) / 2;
            float enter = float.MinValue, leave = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter <= leave ? enter : -1;
        }
    }

    /// <summary>
    /// Camera.main here checks only the tag and does not look at whether the camera is enabled,
    /// unlike Unity, which gives the first enabled camera tagged MainCamera.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The camera on the object tagged MainCamera.</summary>
        public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }

        /// <summary>The ray from the camera through a screen point (pixels, from the bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray starts at the camera's position, whereas Unity starts it on the near clip
            // plane.
            float focal = Screen.height / 2f / MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 direction = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, focal);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }
}
