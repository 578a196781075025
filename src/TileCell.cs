/*
 * Board tile with four flags: obstacle, opened, clickable and blocked. Two skins, covered and
 * clickable, are kept in step with the opened and clickable flags through property setters. A tap
 * fires ClickTileSignal with the tile position, but only while the tile is clickable.
 * IsCellInteractable combines three flags to say whether a tile can still be acted on.
 */
using UnityEngine;
using Zenject;

namespace Briletec {

    public class TileCell : BasicCell {

        public GameObject SkinCovered;
        public GameObject SkinClickable;

        [Inject]
        ClickTileSignal clickTileSignal;

        [SerializeField]
        bool hasObstacle;

        [SerializeField]
        bool isOpened;

        [SerializeField]
        bool isClickable;

        [SerializeField]
        bool isBlocked;

        /// <summary>
        /// Zenject calls this after injection, so each injected tile starts reset.
        /// </summary>
        [Inject]
        public void Init() {
            Reset();
        }

        /// <summary>
        /// The order matters: IsClickable is set false before IsOpened false. The final skins are
        /// covered shown and clickable hidden.
        /// </summary>
        public void Reset() {

            HasObstacle = false;
            IsClickable = false;
            IsBlocked = false;
            IsOpened = false;
        }

        public override void OnTouchTap() {
            // Reads the backing field directly; opened state is not checked here, so the clickable
            // flag alone decides.
            if (isClickable) {
                clickTileSignal.Fire(new ClickTileSignal.Parameter(Pos));
            }
        }

        public bool HasObstacle {
            get { return hasObstacle; }
            set { hasObstacle = value; }
        }

        public bool IsOpened {
            get { return isOpened; }
            set {
                isOpened = value;
                // An opened tile hides both skins; a closed one shows the skin its clickable flag
                // asks for.
                SkinClickable.SetActive(!isOpened && isClickable);
                SkinCovered.SetActive(!isOpened && !isClickable);
            }
        }

        public bool IsClickable {
            get { return isClickable; }
            set {
                isClickable = value;
                // This setter shows the clickable skin from the flag alone, even on an opened
                // tile. Only the covered skin also checks the opened flag.
                SkinClickable.SetActive(isClickable);
                SkinCovered.SetActive(!isClickable && !isOpened);
            }
        }

        public bool IsBlocked {
            get { return isBlocked; }
            set { isBlocked = value; }
        }

        public bool IsCellInteractable() {
            // Clickability does not matter here: an unopened tile that is neither blocked nor
            // holding an obstacle is interactable.
            return !IsOpened && !IsBlocked && !HasObstacle;
        }
    }
}
