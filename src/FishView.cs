/*
 * Animates the fish during a catch. ResetFish places and colours it, the Move flag drives a random
 * side-to-side drift, hits flash it red and shake it, and the result methods play a final exit
 * move. Result and hit motions are kept in fishTween, so each one kills the previous one before
 * starting.
 */
using DG.Tweening;
using UnityEngine;

namespace Briletec
{
    public class FishView : MonoBehaviour
    {
        public SkinnedMeshRenderer MeshRenderer;

        private Tween fishTween;
        private bool move;
        private Color fishColor;

        private float fishPosition;

        public bool Move
        {
            get
            {
                return move;
            }
            set
            {
                move = value;
                // Setting true starts the drift loop; setting false lets the current step finish,
                // and the loop stops at its next completion.
                MoveRandom();
            }
        }

        public float FishPosition
        {
            get
            {
                return fishPosition;
            }
            set
            {
                fishPosition = Mathf.Clamp01(value);
                var pos = transform.position;
                // Changes depth only: 0 gives z = 10, 1 gives z = 0, and 0.25 gives z = 7.5. The x
                // and y values are kept.
                pos.z = 10f - 10f * fishPosition;
                transform.position = pos;
            }
        }

        private static Color FishHitColor = Color.red;

        public void ResetFish(float position, RarityEnum rarity)
        {
            KillFishTween();
            // Writes the field, not Move, so no drift loop is started here.
            move = false;
            fishColor = RarityColor.GetFishColorCatch(rarity);
            MeshRenderer.material.color = fishColor;
            transform.rotation = Quaternion.identity;
            // Zeroing before FishPosition matters: the setter reads this position and changes only
            // z, giving (0, 0, 10 - 10 * position).
            transform.position = Vector3.zero;
            transform.localScale = Vector3.one;
            FishPosition = position;
        }

        private void KillFishTween()
        {
            if (fishTween != null)
            {
                fishTween.Kill();
                fishTween = null;
            }
        }

        #region Result

        public void ResultLineTensionToHigh()
        {
            move = false;
            KillFishTween();
            var sequence = DOTween.Sequence();
            sequence.Insert(0f, transform.DORotate(new Vector3(0f, -60f, 0f), 2f));
            sequence.Insert(0f, transform.DOMove(new Vector3(-7.3f, 0f, 14.3f), 2f));

            fishTween = sequence;
        }

        public void ResultFishGotAway()
        {
            move = false;
            KillFishTween();
            var sequence = DOTween.Sequence();
            sequence.Insert(0f, transform.DORotate(new Vector3(0f, -60f, 0f), 2f));
            sequence.Insert(0f, transform.DOMove(new Vector3(-7.3f, 0f, 14.3f), 2f));
            fishTween = sequence;
        }

        public void ResultSuccess()
        {
            move = false;
            KillFishTween();
            // Restores the rarity colour at once, in case a hit flash is still fading back.
            MeshRenderer.material.color = fishColor;

            var sequence = DOTween.Sequence();
            sequence.Insert(0f, transform.DORotate(new Vector3(-60f, 0f, 0f), 0.5f));
            sequence.Insert(0f, transform.DOMove(new Vector3(0f, 8f, 12f), 0.5f));
            fishTween = sequence;
        }

        public void HitFull()
        {
            KillFishTween();
            // Shakes vertically for 0.3 s with strength 0.4. The red then fades back over 0.8 s
            // after a 0.5 s delay, longer than HitMedium's 0.3 strength and 0.2 s delay.
            fishTween = transform.DOShakePosition(0.3f, new Vector3(0f, 0.4f, 0f));
            MeshRenderer.material.color = FishHitColor;
            MeshRenderer.material.DOColor(fishColor, 0.8f).SetDelay(0.5f);
        }

        public void HitMedium()
        {
            KillFishTween();
            fishTween = transform.DOShakePosition(0.3f, new Vector3(0f, 0.3f, 0f));
            MeshRenderer.material.color = FishHitColor;
            MeshRenderer.material.DOColor(fishColor, 0.8f).SetDelay(0.2f);
        }

        #endregion

        #region Move

        private void MoveRandom()
        {
            // Each step picks an x in [-0.3, 0.3], moves there over 1.5 s, and calls itself on
            // completion until move is false.
            if (!move) { return; }
            var targetX = UnityEngine.Random.Range(-0.3f, 0.3f);

            var t = DOTween.Sequence();
            t.Append(transform.DOMoveX(targetX, 1.5f));
            t.OnComplete(MoveRandom);
        }

        #endregion
    }
}
