// Stand-in for the Unity engine's Color and ColorUtility (UnityEngine), written for this project's callers.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>RGBA colour with float channels, 0..1.</summary>
    public struct Color : IEquatable<Color>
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

        public Color(float r, float g, float b)
            : this(r, g, b, 1f)
        {
        }

        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }
        public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return LerpUnclamped(a, b, t);
        }

        public static Color LerpUnclamped(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        /// <summary>
        /// This stub has no == or != for Color; Unity's Color defines both with an approximate
        /// comparison.
        /// </summary>
        public bool Equals(Color other) { return r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a); }
        public override bool Equals(object obj) { return obj is Color && Equals((Color)obj); }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public static class ColorUtility
    {
        /// <summary>
        /// Reads "#RGB", "#RGBA", "#RRGGBB" or "#RRGGBBAA" (alpha defaults to opaque) or one of the
        /// basic colour names. On failure the result is the default colour (all zero) and false.
        /// </summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default(Color);
            if (string.IsNullOrEmpty(htmlString))
            {
                return false;
            }

            if (htmlString[0] != '#')
            {
                string hex = NamedColor(htmlString.ToLowerInvariant());
                if (hex == null)
                {
                    return false;
                }
                htmlString = hex;
            }

            string digits = htmlString.Substring(1);
            foreach (char c in digits)
            {
                if (!Uri.IsHexDigit(c))
                {
                    return false;
                }
            }

            if (digits.Length == 3 || digits.Length == 4)
            {
                // Short form: each digit is doubled, "F80" means "FF8800".
                var expanded = new char[digits.Length * 2];
                for (int i = 0; i < digits.Length; i++)
                {
                    expanded[i * 2] = digits[i];
                    expanded[i * 2 + 1] = digits[i];
                }
                digits = new string(expanded);
            }

            if (digits.Length != 6 && digits.Length != 8)
            {
                return false;
            }

            float[] channels = { 1f, 1f, 1f, 1f };
            for (int i = 0; i < digits.Length / 2; i++)
            {
                channels[i] = int.Parse(digits.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture) / 255f;
            }
            color = new Color(channels[0], channels[1], channels[2], channels[3]);
            return true;
        }

        private static string NamedColor(string name)
        {
            switch (name)
            {
                case "red": return "#FF0000";
                case "cyan": case "aqua": return "#00FFFF";
                case "blue": return "#0000FF";
                case "darkblue": return "#0000A0";
                case "lightblue": return "#ADD8E6";
                case "purple": return "#800080";
                case "yellow": return "#FFFF00";
                case "lime": return "#00FF00";
                case "fuchsia": case "magenta": return "#FF00FF";
                case "white": return "#FFFFFF";
                case "silver": return "#C0C0C0";
                case "grey": case "gray": return "#808080";
                case "black": return "#000000";
                case "orange": return "#FFA500";
                case "brown": return "#A52A2A";
                case "maroon": return "#800000";
                case "green": return "#008000";
                case "olive": return "#808000";
                case "navy": return "#000080";
                case "teal": return "#008080";
                default: return null;
            }
        }
    }
}
