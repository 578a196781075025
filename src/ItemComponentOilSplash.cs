/*
 * Oil splash item that turns its sprite back on as soon as it spawns, so it is visible without
 * being revealed.
 */
namespace Briletec {

    public class ItemComponentOilSplash : ItemComponent {

        protected override void OnSpawn() {
            // Undoes the sprite hiding that Spawn has just done before calling this hook.
            ItemSpriteRenderer.enabled = true;
        }

    }
}
