/*
 * Drives a pooled seagull that crosses the screen along x at a fixed speed. It returns to the
 * ObjectPool when it passes the far bound or is tapped. Spawn must run before Update moves it,
 * because direction starts at 0, and a zero direction neither moves nor despawns. A tap returns
 * the object to the pool and then fires a collect signal of type SEAGULL.
 */
namespace Briletec
{
    using UnityEngine;
    using Zenject;

    public class SeagulView : MonoBehaviour, ITouchableObject
    {
        public ParticleSystem Foam;

        [Inject] private ObjectPool objectPool;
        [Inject] private CollectCollectableSignal collectCollectableSignal;

        private int direction;

        /// <summary>
        /// left holds the larger x. Direction -1 starts at left (17) and moves toward right (-110),
        /// and direction 1 does the reverse. The 127-unit crossing at speed 1.5 takes about 85
        /// seconds.
        /// </summary>
        private const float left = 17.0f;
        private const float right = -110.0f;
        private const float speed = 1.5f;

        public void OnTouchTap()
        {
            this.DeSpawn();
            this.collectCollectableSignal.Fire(new CollectCollectableSignal.Parameter(CollectablesType.SEAGULL));
        }

        public void Spawn()
        {
            Vector3 newPos;
            if (UnityEngine.Random.value < 0.5)
            {
                this.direction = -1;
                newPos = new Vector3(left, 0, -13.5f);
            }
            else
            {
                this.direction = 1;
                newPos = new Vector3(right, 0, -13.5f);
            }

            this.transform.position = newPos;

            var newScale = this.transform.localScale;
            // The x scale takes the sign of direction, which mirrors the object to match its
            // travel. The foam keeps a magnitude of 3.5 with the same sign.
            newScale.x = this.direction;
            this.transform.localScale = newScale;

            var foamScale = this.Foam.transform.localScale;
            foamScale.x = 3.5f * this.direction;
            this.Foam.transform.localScale = foamScale;
        }

        public void DeSpawn()
        {
            this.objectPool.ReturnPooledObject(this.gameObject);
        }

        private void Update()
        {
            var pos = this.transform.position;
            pos.x += SeagulView.speed * Time.deltaTime * this.direction;
            this.transform.position = pos;

            if (this.direction == -1)
            {
                if (this.transform.position.x < SeagulView.right)
                {
                    this.DeSpawn();
                }
            }

            if (this.direction == 1)
            {
                if (this.transform.position.x > SeagulView.left)
                {
                    this.DeSpawn();
                }
            }
        }

        public void OnTouchDown()
        {
            // Not in use...
        }

        public void OnTouchUp()
        {
            // Not in use...
        }
    }
}
