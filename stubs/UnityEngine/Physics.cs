// Stand-in for Unity's engine, written from this project's calls, not Unity's code.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A box around the object's position, turned with the world axes: rotation is ignored.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 min { get { return transform.position + center - size / 2; } }
        internal Vector3 max { get { return transform.position + center + size / 2; } }

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a0 = min, a1 = max, b0 = other.min, b1 = other.max;
            return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, Mathf.Infinity);
        }

        /// <summary>
        /// The nearest box the ray crosses among active objects, triggers included.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                float distance = Entry(ray, box.min, box.max);
                if (distance < nearest)
                {
                    nearest = distance;
                    hitInfo.point = ray.origin + ray.direction * distance;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }

        static float Entry(Ray ray, Vector3 min, Vector3 max)
        {
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            float enter = 0, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return float.PositiveInfinity;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit ? enter : float.PositiveInfinity;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    /// <summary>
    /// A perspective camera with a vertical field of view, looking along its transform's forward.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>
        /// The enabled Camera on an active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Object.FindObjectsOfType<Camera>())
                {
                    if (camera.enabled && camera.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        float tanHalfHeight { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        float aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var local = new Vector3((position.x / Screen.width * 2 - 1) * tanHalfHeight * aspect,
                                    (position.y / Screen.height * 2 - 1) * tanHalfHeight, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>
        /// Where a world point shows on the screen, in pixels; z is its depth in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / local.z / (tanHalfHeight * aspect) + 1) / 2 * Screen.width,
                               (local.y / local.z / tanHalfHeight + 1) / 2 * Screen.height, local.z);
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    /// <summary>
    /// The host sets the touches of the coming frames; the mouse position stays where the last
    /// touch was, as on a phone.
    /// </summary>
    public static class Input
    {
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static void SetTouches(params Vector2[] positions)
        {
            touches = Array.ConvertAll(positions, p => new Touch { position = p });
            if (positions.Length > 0)
            {
                mousePosition = positions[positions.Length - 1];
            }
        }

        internal static void Reset()
        {
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
