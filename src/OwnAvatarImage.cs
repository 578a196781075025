/*
 * Keeps the image on the local player's avatar: while enabled it subscribes to AvatarChanged and
 * loads the current URL, reloading on each change.
 */
using Zenject;

namespace Briletec
{
    public class OwnAvatarImage : AvatarImage
    {
        [Inject]
        private PlayFabService playFabService;

        protected override void OnEnable()
        {
            base.OnEnable();
            // Without the service injected, the image keeps whatever it already shows.
            if (playFabService != null)
            {
                playFabService.AvatarChanged += OnAvatarChanged;
                AvatarUrl = playFabService.GetAvatarUrl();
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (playFabService != null)
            {
                playFabService.AvatarChanged -= OnAvatarChanged;
            }
        }

        private void OnAvatarChanged()
        {
            AvatarUrl = playFabService.GetAvatarUrl();
        }
    }
}
