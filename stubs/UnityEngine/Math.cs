// Stands in for Unity's engine: vectors, colours, random numbers and the raycast.
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 _d = target - current;
            float _length = (float)System.Math.Sqrt(_d.x * _d.x + _d.y * _d.y + _d.z * _d.z);
            if (_length <= maxDistanceDelta || _length == 0)
            {
                return target;
            }
            return current + _d * (maxDistanceDelta / _length);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color operator +(Color x, Color y)
        {
            return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        }

        public static Color operator -(Color x, Color y)
        {
            return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
        }

        public static Color operator *(Color x, float d)
        {
            return new Color(x.r * d, x.g * d, x.b * d, x.a * d);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return System.Math.Abs(f);
        }

        public static float Max(float a, float b)
        {
            return System.Math.Max(a, b);
        }
    }

    public static class Random
    {
        private static System.Random ms_Random = new System.Random();

        /// <summary>
        /// Between min and max, max excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return ms_Random.Next(min, max);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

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
        /// Hits the nearest enabled box of an active object that the ray, along +z, crosses within
        /// maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // Unlike Unity, which casts along ray.direction against every collider type and fills
            // the hit's point, normal and distance, this stub ignores the direction, always casts
            // along +z, and sets only hitInfo.collider.
            hitInfo = new RaycastHit();
            float _nearest = maxDistance;
            foreach (GameObject _o in Engine.f_Objects())
            {
                // Only the first BoxCollider on each object is tested, whereas Unity tests every
                // collider an object has.
                BoxCollider _box = _o.GetComponent<BoxCollider>();
                if (_box == null || !_box.enabled)
                {
                    continue;
                }
                Vector3 _scale = _o.transform.localScale;
                Vector3 _c = _o.transform.position + _box.center;
                Vector3 _half = new Vector3(_box.size.x * _scale.x, _box.size.y * _scale.y, _box.size.z * _scale.z) * 0.5f;
                float _distance = System.Math.Max(0, _c.z - System.Math.Abs(_half.z) - ray.origin.z);
                if (System.Math.Abs(ray.origin.x - _c.x) <= System.Math.Abs(_half.x)
                    && System.Math.Abs(ray.origin.y - _c.y) <= System.Math.Abs(_half.y)
                    && _c.z + System.Math.Abs(_half.z) >= ray.origin.z && _distance <= _nearest
                    && (hitInfo.collider == null || _distance < _nearest))
                {
                    _nearest = _distance;
                    hitInfo.collider = _box;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
