/*
 * Base behaviour for a board item wrapping an ILevelItem. The lifecycle runs Spawn, which hides
 * the item, then Reveal, which shows it, and then Collect, which disables it and fires
 * CollectItemSignal. Subclasses fill in hooks such as CreateAttentionLayer, OnSpawn, OnReveal,
 * PlayRevealSound, OnCollect, OnTurnEnded and OnOutOfTurns. The attention layer marks an
 * unrevealed item and is destroyed on reveal. TurnEnded counts down TurnsLeft and collects the
 * item once the count drops below zero.
 */
using System.Collections;
using UnityEngine;
using Zenject;

namespace Briletec {

    public class ItemComponent : BasicCell {

        public SpriteRenderer ItemSpriteRenderer;

        [Inject]
        protected PrefabFactory prefabFactory;
        [Inject]
        protected ObjectPool objectPool;
        [Inject]
        protected SoundService soundService;
        [Inject]
        CollectItemSignal collectItemSignal;

        /// <summary>
        /// Pos and the Is* flags are read from and written to this object, so the component has no
        /// separate copy of that state.
        /// </summary>
        public ILevelItem LevelItem;

        protected AttentionLayer attentionLayer;
        protected Animator animatior;
        protected BoxCollider boxCollider;
        protected GridBlocker gridBlocker;

        /// <summary>
        /// Starts at int.MaxValue, so an item whose count is never lowered is not collected by the
        /// TurnEnded countdown.
        /// </summary>
        public int TurnsLeft = int.MaxValue;

        protected virtual void Awake() {

            // An attention layer already in the prefab wins, and the subclass hook only builds one
            // when none is found. The base hook builds nothing, which leaves the field null.
            attentionLayer = GetComponentInChildren<AttentionLayer>();
            if (attentionLayer == null) {
                CreateAttentionLayer();
            }
            animatior = GetComponent<Animator>();
            boxCollider = GetComponent<BoxCollider>();
            gridBlocker = GetComponent<GridBlocker>();
            ItemSpriteRenderer = GetComponent<SpriteRenderer>();
        }

        protected virtual void CreateAttentionLayer() { }

        protected void SpawnFx(string fxName, Vector2 pos) {
            GameObject pooledParticle = objectPool.GetPooledParticle("ui", fxName);
            pooledParticle.transform.SetParent(gameObject.transform, false);
            // Maps a grid position onto the XZ plane with the grid y flipped to negative z and a
            // small lift. For example, (3, 2) becomes (3, 0.01, -2).
            pooledParticle.transform.position = new Vector3(pos.x, 0.01f, -pos.y);
            ParticleSystem particleSystem = pooledParticle.GetComponent<ParticleSystem>();
            particleSystem.Play();
        }

        public override Vector2 Pos {
            get {
                return LevelItem.Pos;
            }
            set {
                LevelItem.Pos = value;
            }
        }

        public override void OnTouchTap() {
            // A tap collects only items flagged as collectable; other taps are ignored.
            if (LevelItem.IsCollectable) {
                Collect();
            }
        }

        public void TeaseItem(int turns) {
            if (attentionLayer) {
                // Keeps the longer visibility: a layer already visible for 3 turns stays at 3 when
                // teased for 2.
                attentionLayer.VisibleForTurns = Mathf.Max(turns, attentionLayer.VisibleForTurns);
            }
        }

        public void Collect() {

            if (boxCollider) {
                // The collider is switched off first so the item cannot be tapped and collected a
                // second time.
                boxCollider.enabled = false;
            }

            // Cancels any pending CollectAutomatically coroutine, so a delayed auto-collect cannot
            // fire after this collection.
            StopAllCoroutines();
            LevelItem.IsCollected = true;
            OnCollect();
            // Listeners receive the component after IsCollected is set and the subclass effect has
            // started.
            collectItemSignal.Fire(this);
        }

        protected virtual void OnCollect() { }

        public void Spawn() {

            // A spawned item stays hidden and untappable until Reveal turns the sprite on and a
            // subclass re-enables the collider.
            if (boxCollider) {
                boxCollider.enabled = false;
            }

            if (ItemSpriteRenderer) {
                ItemSpriteRenderer.enabled = false;
            }

            OnSpawn();
        }

        protected virtual void OnSpawn() { }

        public void Reveal(bool isRegularReveal, bool silent) {

            // Marked revealed before anything else, so OnOutOfTurns checks in subclasses see it
            // even if a later step throws.
            LevelItem.IsRevealed = true;

            if (ItemSpriteRenderer != null) {
                ItemSpriteRenderer.enabled = true;
            }

            if (attentionLayer != null) {
                // The marker is removed for good; later TeaseItem and TurnEnded calls test the
                // field with Unity's implicit bool conversion.
                Destroy(attentionLayer.gameObject);
            }

            if (!silent) {
                // A non-regular reveal plays a generic move sound, and only a regular reveal plays
                // the subclass sound. When silent, neither plays.
                if (!isRegularReveal) {
                    soundService.PlaySfx(SoundId.GetMoveSound());
                } else {
                    PlayRevealSound();
                }
            }
            // The particle prefab name is built from the item's rarity, and the effect plays even
            // on silent reveals.
            SpawnFx("FX_FindItem_" + LevelItem.Rarity, Pos);
            OnReveal(isRegularReveal);
        }

        protected virtual void OnReveal(bool isRegularReveal) { }

        protected virtual void PlayRevealSound() { }

        public void TurnEnded() {
            if (attentionLayer) {
                attentionLayer.OnTurnEnded();
            }

            // With TurnsLeft 1, the first call leaves 0 and the second leaves -1, which triggers
            // Collect.
            TurnsLeft--;

            OnTurnEnded();

            if (TurnsLeft < 0) {
                Collect();
            }
        }

        protected virtual void OnTurnEnded() { }

        public virtual void OnOutOfTurns() { }

        /// <summary>
        /// Delayed collect used by subclasses. Collect calls StopAllCoroutines, so starting a new
        /// collect cancels this one.
        /// </summary>
        protected IEnumerator CollectAutomatically(float afterSeconds) {
            yield return new WaitForSeconds(afterSeconds);
            Collect();
        }
    }
}
