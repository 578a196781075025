/*
 * Caches avatar sprites by URL; GetAvatarImage returns null for a URL that has no entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletec
{
  public class AssetCache
  {
    public readonly Dictionary<string, Sprite> AvatarCache = new Dictionary<string, Sprite>();

    public Sprite GetAvatarImage(string avatarURL)
    {
      Sprite avatarSprite;
      AvatarCache.TryGetValue(avatarURL, out avatarSprite);
      return avatarSprite;
    }
  }
}
