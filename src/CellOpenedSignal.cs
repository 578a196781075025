/*
 * Zenject signal that carries the position of an opened cell and the positions of neighbouring
 * tiles that can still be interacted with.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Briletec {

    public class CellOpenedSignal : Signal<CellOpenedSignal.Parameter, CellOpenedSignal> {

        public class Parameter {

            public readonly Vector2 Positon;
            /// <summary>
            /// The list reference is stored as given, so the sender and every listener share one
            /// list instance.
            /// </summary>
            public readonly List<Vector2> AdjacentInteractableTiles;

            public Parameter(Vector2 positon, List<Vector2> adjacentInteractableTiles) {
                Positon = positon;
                AdjacentInteractableTiles = adjacentInteractableTiles;
            }
        }
    }
}
