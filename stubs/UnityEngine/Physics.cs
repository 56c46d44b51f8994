// Plain stand-in for the game engine (UnityEngine): box colliders, rays and the perspective camera.
using System.Linq;

namespace UnityEngine
{
    /// <summary>An upright box: centre and size about its object, scaled with it, not turned.</summary>
    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 Min { get { return Corner(-0.5f); } }
        internal Vector3 Max { get { return Corner(0.5f); } }

        Vector3 Corner(float half)
        {
            Vector3 s = transform.localScale, p = transform.position;
            return new Vector3(p.x + s.x * (center.x + half * size.x), p.y + s.y * (center.y + half * size.y), p.z + s.z * (center.z + half * size.z));
        }

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }

        /// <summary>Distance along the ray to where it enters the box, or -1.</summary>
        internal float Enter(Vector3 origin, Vector3 direction)
        {
            float near = 0, far = float.MaxValue;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            Vector3 min = Min, max = Max;
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            // When the origin is inside the box, near stays 0 and the box counts as hit at
            // distance 0. Unity's Physics.Raycast skips any collider that the ray starts inside.
            return near <= far ? near : -1;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
        public float distance;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.MaxValue); }

        /// <summary>The nearest box of an active object that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            direction = direction.normalized;
            if (direction.magnitude == 0) return false;
            // Every BoxCollider is tested, whatever its layer; by default, Unity skips objects on
            // the Ignore Raycast layer.
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                float t = box.Enter(origin, direction);
                if (t >= 0 && t <= maxDistance && t < hitInfo.distance)
                    hitInfo = new RaycastHit { transform = box.transform, point = origin + direction * t, distance = t };
            }
            return hitInfo.transform != null;
        }
    }

    /// <summary>A perspective camera (orthographic when set) that looks along its forward direction.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        float HalfHeight { get { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        // The offset of a viewport point: at unit depth (perspective) or on the camera's plane (orthographic).
        Vector3 Offset(float vx, float vy)
        {
            return transform.rotation * new Vector3((vx * 2 - 1) * HalfHeight * Aspect, (vy * 2 - 1) * HalfHeight, orthographic ? 0 : 1);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 offset = Offset(pos.x / Screen.width, pos.y / Screen.height);
            return orthographic ? new Ray(transform.position + offset, transform.forward) : new Ray(transform.position, offset);
        }

        /// <summary>The point at the viewport's x and y, z units before the camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 offset = Offset(v.x, v.y);
            return transform.position + (orthographic ? offset + transform.forward * v.z : offset * v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 pos) { return ViewportToWorldPoint(new Vector3(pos.x / Screen.width, pos.y / Screen.height, pos.z)); }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 d = point - transform.position;
            float x = Vector3.Dot(d, transform.rotation * new Vector3(1, 0, 0)), y = Vector3.Dot(d, transform.rotation * Vector3.up);
            float z = Vector3.Dot(d, transform.forward), depth = orthographic ? 1 : z;
            return new Vector3((x / depth / (HalfHeight * Aspect) + 1) / 2 * Screen.width, (y / depth / HalfHeight + 1) / 2 * Screen.height, z);
        }
    }
}
