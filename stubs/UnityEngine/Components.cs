// Stands in for Unity's camera, physics queries and renderers; it draws nothing, renderers only keep their data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera on a Screen-sized view, looking along +z.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        private Vector3 HalfView => new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize);

        /// <summary>
        /// Always orthographic and without rotation, casting straight along +z, whereas a Unity
        /// Camera uses perspective unless set orthographic and follows its rotation.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pixel)
        {
            Vector3 world = transform.position + new Vector3((pixel.x / Screen.width * 2 - 1) * HalfView.x, (pixel.y / Screen.height * 2 - 1) * HalfView.y);
            return new Ray(world, new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 offset = world - transform.position;
            return new Vector3((offset.x / HalfView.x + 1) / 2 * Screen.width, (offset.y / HalfView.y + 1) / 2 * Screen.height, offset.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Every collider of an active object that the ray passes, in scene order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            // Only the ray origin's x and y are tested, so direction and z are ignored and
            // colliders behind the camera are hit too, unlike Unity's trace along the ray.
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject obj in PlayerLoop.AllObjects())
                foreach (Component component in obj.components)
                    if (component is Collider collider && obj.activeInHierarchy && collider.Hit(ray.origin.x, ray.origin.y))
                        hits.Add(new RaycastHit { collider = collider });
            return hits.ToArray();
        }
    }

    /// <summary>
    /// Colliders are tested in the x–y plane, which is all that a ray along z can tell apart.
    /// </summary>
    public abstract class Collider : Component
    {
        internal abstract bool Hit(float x, float y);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override bool Hit(float x, float y)
        {
            Vector3 d = transform.position - new Vector3(x, y);
            // Scales by localScale.x alone, whereas Unity uses the largest component of the
            // object's world scale.
            float r = radius * transform.localScale.x;
            return d.x * d.x + d.y * d.y <= r * r;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override bool Hit(float x, float y)
        {
            // Size and center ignore the object's scale, which Unity applies.
            Vector3 d = transform.position + center - new Vector3(x, y);
            return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        internal override bool Hit(float x, float y)
        {
            if (sharedMesh == null)
                return false;
            Vector3[] line = sharedMesh.polyline;
            for (int i = 0; i + 1 < line.Length; i++)
                if (Distance(line[i], line[i + 1], x, y) <= sharedMesh.width / 2)
                    return true;
            return false;
        }

        private static double Distance(Vector3 a, Vector3 b, double x, double y)
        {
            double dx = b.x - a.x, dy = b.y - a.y;
            double length = dx * dx + dy * dy;
            double t = length == 0 ? 0 : Math.Clamp(((x - a.x) * dx + (y - a.y) * dy) / length, 0, 1);
            return Math.Sqrt(Math.Pow(a.x + t * dx - x, 2) + Math.Pow(a.y + t * dy - y, 2));
        }
    }

    /// <summary>
    /// Holds the polyline and width that a LineRenderer baked into it.
    /// </summary>
    public class Mesh : Object
    {
        internal Vector3[] polyline = new Vector3[0];
        internal float width;
    }

    public class LineRenderer : Component
    {
        private Vector3[] positions = new Vector3[0];
        /// <summary>
        /// The scene's base width; widthMultiplier scales it.
        /// </summary>
        public float width = 1;
        private float widthMultiplierValue = 1;
        public Gradient colorGradient;

        public float widthMultiplier
        {
            get => widthMultiplierValue;
            set
            {
                CheckAlive();
                widthMultiplierValue = value;
            }
        }

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];

        public void BakeMesh(Mesh mesh, bool useTransform)
        {
            // useTransform is ignored and no triangles are built; the mesh keeps only the points
            // and width.
            mesh.polyline = (Vector3[])positions.Clone();
            mesh.width = width * widthMultiplier;
        }
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// A blank placeholder image that only has a name.
    /// </summary>
    public class Sprite : Object
    {
    }
}
