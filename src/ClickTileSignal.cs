/*
 * Zenject signal that TileCell.OnTouchTap fires with the grid position of a tapped tile, but only
 * while that tile is clickable.
 */
using Zenject;
using UnityEngine;

namespace Briletec {

    public class ClickTileSignal : Signal<ClickTileSignal.Parameter, ClickTileSignal> {

        public class Parameter {

            public readonly Vector2 Position;

            public Parameter(Vector2 position) {
                Position = position;
            }
        }
    }
}
