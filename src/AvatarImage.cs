/*
 * Shows an avatar sprite for a URL. Setting AvatarUrl refreshes it at once: an empty URL shows the
 * generic user icon, a sprite already in the asset cache is applied directly, and otherwise a
 * download coroutine starts on the injected runner. The downloaded image is turned into a sprite
 * and stored in the cache under its URL.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class AvatarImage : Image
    {
        [Inject]
        private AssetCache assetCache;

        [Inject]
        private CoroutineRunner coroutineRunner;

        [Inject]
        private IconFactory iconFactory;

        private string avatarUrl;

        public string AvatarUrl
        {
            get
            {
                return avatarUrl;
            }

            set
            {
                avatarUrl = value;
                Refresh ();
            }
        }

        private void Refresh ()
        {
            if (!string.IsNullOrEmpty (AvatarUrl))
            {
                Sprite cachedSprite = assetCache.GetAvatarImage (AvatarUrl);
                if (cachedSprite == null)
                {
                    // While the download runs, the sprite shown before the URL change stays
                    // visible.
                    coroutineRunner.StartCoroutine (LoadImage (AvatarUrl));
                }
                else
                {
                    sprite = cachedSprite;
                }
            }
            else
            {
                sprite = iconFactory.CreateGenericIcon ("Icon_User_General");
            }
        }

        private IEnumerator LoadImage (string url)
        {
            // The initial 4x4 size is replaced when LoadImageIntoTexture loads the downloaded
            // image, so the sprite rect below uses the loaded width and height.
            Texture2D tex = new Texture2D (4, 4, TextureFormat.DXT1, false);

            WWW www = new WWW (url);

            yield return www;
            www.LoadImageIntoTexture (tex);

            var spr = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));

            assetCache.AvatarCache[url] = spr;
            // AvatarUrl may have changed while this download ran; the older sprite is still cached
            // but only shown if its URL is still the current one.
            if (url == avatarUrl)
            {
                sprite = spr;
            }
        }
    }
}
