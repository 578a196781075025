namespace Briletec {

    /// <summary>
    /// Artifacts use only the base behaviour. They have no attention layer prefab and no reveal
    /// sound.
    /// </summary>
    public class ItemComponentArtifact : ItemComponent {

        protected override void OnSpawn() {
            // nothing special to do in here
        }

        protected override void OnReveal(bool isRegularReveal) {
            // nothing special to do in here
        }

        protected override void OnCollect() {
            // nothing special to do in here
        }

        protected override void OnTurnEnded() {
            // nothing special to do in here
        }

        public override void OnOutOfTurns() {
            // nothing special to do in here
        }
    }
}
