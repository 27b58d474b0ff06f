// Stand-in for the Unity engine, written from this game's calls; it is not the engine's code.
using System;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None,
        FreezeAll,
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints;
        public Vector3 velocity;

        // A force for one frame on a body of mass 1.
        public void AddForce(Vector3 force)
        {
            velocity += force * Engine.frameTime;
        }
    }

    // A 2D shape of unit size, scaled by its object's scale, in the xy plane.
    public class Collider2D : Component
    {
        private float HalfWidth => Math.Abs(transform.localScale.x) / 2;

        private float HalfHeight => Math.Abs(transform.localScale.y) / 2;

        // How far the point lies outside this shape; 0 inside it.
        internal float Distance(Vector3 point)
        {
            Vector3 d = point - transform.position;
            if (this is CircleCollider2D)
            {
                return Math.Max(0, (float)Math.Sqrt(d.x * d.x + d.y * d.y) - Math.Max(HalfWidth, HalfHeight));
            }
            float dx = Math.Max(0, Math.Abs(d.x) - HalfWidth);
            float dy = Math.Max(0, Math.Abs(d.y) - HalfHeight);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        internal bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D)
            {
                return Distance(other.transform.position) < Math.Max(other.HalfWidth, other.HalfHeight);
            }
            if (this is CircleCollider2D)
            {
                return other.Overlaps(this);
            }
            Vector3 d = other.transform.position - transform.position;
            return Math.Abs(d.x) < HalfWidth + other.HalfWidth && Math.Abs(d.y) < HalfHeight + other.HalfHeight;
        }
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    // A 3D box of unit size, scaled by its object's scale.
    public class BoxCollider : Component
    {
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (BoxCollider box in Engine.Active<BoxCollider>())
            {
                float enter = 0;
                float exit = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float half = Math.Abs(box.transform.localScale[axis]) / 2;
                    float near = (box.transform.position[axis] - half - ray.origin[axis]) / ray.direction[axis];
                    float far = (box.transform.position[axis] + half - ray.origin[axis]) / ray.direction[axis];
                    enter = Math.Max(enter, Math.Min(near, far));
                    exit = Math.Min(exit, Math.Max(near, far));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.point = ray.origin + ray.direction * enter;
                }
            }
            return nearest < float.PositiveInfinity;
        }
    }
}
