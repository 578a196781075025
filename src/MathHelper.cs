using System;
using UnityEngine;

namespace Briletec
{
    public static class MathHelper
    {
        /// <summary>
        /// Unit vector for an angle in degrees, counted counter-clockwise from the x axis: 0 gives
        /// (1, 0), 90 gives (0, 1).
        /// </summary>
        public static Vector2 DegreeToVector2(float degrees)
        {
            double radians = degrees * Math.PI / 180.0;
            return new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians));
        }
    }
}
