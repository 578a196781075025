// Stand-in for the Unity engine's Quaternion (UnityEngine), written for this project's callers.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Rotation as a unit quaternion. Euler angles follow the engine's convention: rotate about z,
    /// then x, then y (degrees).
    /// </summary>
    public struct Quaternion : IEquatable<Quaternion>
    {
        public float x;
        public float y;
        public float z;
        public float w;

        private const double Deg2Rad = Math.PI / 180.0;
        private const double Rad2Deg = 180.0 / Math.PI;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            double hx = x * Deg2Rad * 0.5, hy = y * Deg2Rad * 0.5, hz = z * Deg2Rad * 0.5;
            var qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
            var qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
            var qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
            return qy * qx * qz;
        }

        /// <summary>Euler angles in degrees, each in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                // Rotation matrix entries of q = qy * qx * qz.
                double m12 = 2.0 * (y * z - w * x);
                double sx = -m12;
                if (sx > 1.0) sx = 1.0;
                if (sx < -1.0) sx = -1.0;
                double ex = Math.Asin(sx);
                double ey, ez;
                if (Math.Abs(sx) < 0.9999999)
                {
                    double m02 = 2.0 * (x * z + w * y);
                    double m22 = 1.0 - 2.0 * (x * x + y * y);
                    double m10 = 2.0 * (x * y + w * z);
                    double m11 = 1.0 - 2.0 * (x * x + z * z);
                    ey = Math.Atan2(m02, m22);
                    ez = Math.Atan2(m10, m11);
                }
                else
                {
                    // Gimbal lock: put the whole remaining rotation into y.
                    double m00 = 1.0 - 2.0 * (y * y + z * z);
                    double m20 = 2.0 * (x * z - w * y);
                    ey = Math.Atan2(-m20, m00);
                    ez = 0.0;
                }
                return new Vector3(Wrap(ex * Rad2Deg), Wrap(ey * Rad2Deg), Wrap(ez * Rad2Deg));
            }
        }

        private static float Wrap(double degrees)
        {
            double d = degrees % 360.0;
            if (d < 0.0)
            {
                d += 360.0;
            }
            else if (d == 0.0)
            {
                d = 0.0; // no negative zero
            }
            // Values a hair below 360 come from rounding and mean 0.
            if (d >= 359.9999)
            {
                d = 0.0;
            }
            return (float)d;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        /// <summary>
        /// This stub has no == or != for Quaternion; Unity's treats two rotations as equal when
        /// their dot product is close to 1.
        /// </summary>
        public bool Equals(Quaternion other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w); }
        public override bool Equals(object obj) { return obj is Quaternion && Equals((Quaternion)obj); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w); }
    }
}
