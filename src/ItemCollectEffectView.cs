/*
 * Plays a one-shot collect effect. Play moves the parent to a position, sets the sprite and text,
 * and starts the ItemCollect animator state; CollectAnimationComplete destroys the parent and,
 * with it, this object.
 */
using TMPro;
using UnityEngine;

namespace Briletec
{
    public class ItemCollectEffectView : MonoBehaviour
    {
        private static int ItemCollecttHash = Animator.StringToHash("ItemCollect");

        public TextMeshPro CollectText;
        public SpriteRenderer SpriteRenderer;
        private Animator animatior;

        private void Awake()
        {
            animatior = GetComponent<Animator>();
        }

        public void Play(Vector3 pos, Sprite sprite, string text = "")
        {
            // Requires a parent transform, since both this move and the later destroy act on it.
            transform.parent.position = pos;
            SpriteRenderer.sprite = sprite;
            CollectText.text = text;
            animatior.Play(ItemCollecttHash);
        }

        public void CollectAnimationComplete()
        {
            Destroy(transform.parent.gameObject);
        }
    }
}
