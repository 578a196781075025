/*
 * Builds Unity colors from 0–255 channel values or HTML-style strings, and replaces a color's
 * alpha.
 */
using UnityEngine;

namespace Briletec
{
  public static class ColorHelper
  {
    public static Color ColorFromRGBA(int r, int g, int b, int a = 255)
    {
      // Each channel is scaled to 0–1; for example, 128 becomes about 0.502, and alpha defaults to
      // fully opaque.
      return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    public static Color ColorFromHexString(string hexString)
    {
      Color color;
      ColorUtility.TryParseHtmlString(hexString, out color);
      return color;
    }

    public static Color SetAlpha(this Color color, float a)
    {
      // Color is a struct, so this changes a copy and returns it; the caller's variable stays as
      // it was.
      color.a = a;
      return color;
    }
  }
}
