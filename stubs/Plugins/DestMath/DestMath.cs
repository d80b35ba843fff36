// Stand-in for the Dest.Math geometry library: a 2D ray, an oriented 2D box and where they cross.
using UnityEngine;

namespace Dest.Math
{
    public struct Ray2
    {
        public Vector2 Center;
        public Vector2 Direction;

        public Ray2(Vector2 center, Vector2 direction)
        {
            Center = center;
            Direction = direction;
        }
    }

    // A box of half sizes Extents along the unit axes Axis0 and Axis1 around Center.
    public struct Box2
    {
        public Vector2 Center;
        public Vector2 Axis0;
        public Vector2 Axis1;
        public Vector2 Extents;

        public Box2(Vector2 center, Vector2 axis0, Vector2 axis1, Vector2 extents)
        {
            Center = center;
            Axis0 = axis0;
            Axis1 = axis1;
            Extents = extents;
        }
    }

    // The part of the ray inside the box runs from Point0 to Point1; Quantity is 1 when it only touches.
    public struct Ray2Box2Intr
    {
        public int Quantity;
        public Vector2 Point0;
        public Vector2 Point1;
    }

    public static class Intersection
    {
        public static bool FindRay2Box2(ref Ray2 ray, ref Box2 box, out Ray2Box2Intr info)
        {
            info = default(Ray2Box2Intr);
            Vector2 offset = ray.Center - box.Center;
            float[] origin = { Vector2.Dot(offset, box.Axis0), Vector2.Dot(offset, box.Axis1) };
            float[] direction = { Vector2.Dot(ray.Direction, box.Axis0), Vector2.Dot(ray.Direction, box.Axis1) };
            float[] extents = { box.Extents.x, box.Extents.y };
            float tMin = 0f, tMax = float.MaxValue;
            for (int i = 0; i < 2; i++)
            {
                if (Mathf.Abs(direction[i]) < 1e-6f)
                {
                    if (Mathf.Abs(origin[i]) > extents[i])
                        return false;
                    continue;
                }
                float a = (-extents[i] - origin[i]) / direction[i];
                float b = (extents[i] - origin[i]) / direction[i];
                tMin = Mathf.Max(tMin, Mathf.Min(a, b));
                tMax = Mathf.Min(tMax, Mathf.Max(a, b));
                if (tMin > tMax)
                    return false;
            }
            info.Quantity = tMin < tMax ? 2 : 1;
            info.Point0 = ray.Center + ray.Direction * tMin;
            info.Point1 = ray.Center + ray.Direction * tMax;
            return true;
        }
    }
}
