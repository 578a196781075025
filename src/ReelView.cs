/*
 * Timing minigame reel. While IsRunning is true, a disc (Rotator) spins at RoateSpeed, and a
 * pointer press compares the disc angle with a marker's angle to score FULL, MEDIUM or MISS,
 * reported through OnHitReel. Two rings show the target zones: the big arc spans DegreeBigArea,
 * and the small arc sits inside it at a place set by OffsetSmallArea. Every setter of these values
 * reruns SetRings. Callers start with StartReel and can then tween or pulsate the zone sizes and
 * place or shake the marker; StopReel stops the spin and kills the pulse and shake tweens.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletec
{
	public class ReelView : MonoBehaviour, IPointerDownHandler
	{
		public RectTransform ReelContainer;
		public GameObject Rotator;
		public GameObject Marker;
		public Image RingBig;
		public Image RingSmall;
		public Image ReelTop;
		public Image ReelTopAttention;

		private Tween smallAreaTween;
		private Tween bigAreaTween;
		private Tween markerTween;

		private float roateSpeed;
		private float degreeBigArea = 90;
		private float degreeSmallArea = 45;
		private float defreeOffsetSmallArea;
		private float offsetSmallArea = 0.5f;
		private float fixedMarkerRotation;
		private float shakeAngle;
		private float shakeTime;
		private int shakeDir = 1;

		
		public event Action<ReelHitResult> OnHitReel;
		
		
		public float RoateSpeed
		{
			get { return roateSpeed; }
			set { roateSpeed = value; }
		}

		/// <summary>
		/// Clamped to the range degreeSmallArea to 360, so the big arc is never smaller than the
		/// small arc. DegreeSmallArea is clamped to 0 to degreeBigArea, which keeps the small zone
		/// inside the big one.
		/// </summary>
		public float DegreeBigArea
		{
			get { return degreeBigArea; }
			set
			{
				degreeBigArea = Mathf.Clamp(value, degreeSmallArea, 360);

				SetRings();
			}
		}

		public float DegreeSmallArea
		{
			get { return degreeSmallArea; }
			set
			{
				degreeSmallArea = Mathf.Clamp(value, 0, degreeBigArea);

				SetRings();
			}
		}

		/// <summary>
		/// Sets where the small arc sits within the free space of the big arc. With big 90 and
		/// small 45, an offset of 0.5 gives 22.5 degrees, which centres the small zone; 0 puts it
		/// at one edge and 1 at the other.
		/// </summary>
		public float OffsetSmallArea
		{
			get { return offsetSmallArea; }
			set
			{
				offsetSmallArea = Mathf.Clamp01(value);

				SetRings();
			}
		}

		/// <summary>
		/// The getter returns the Euler z angle in the range 0 to 360. The setter adds 360 once to
		/// a negative value, so -30 is stored as 330.
		/// </summary>
		private float MarkerRotation
		{
			get { return Marker.transform.rotation.eulerAngles.z; }
			set
			{
				if (value < 0)
				{
					value += 360;
				}

				Marker.transform.rotation = Quaternion.Euler(0, 0, value);
			}
		}

		private float DiscRotation
		{
			get { return Rotator.transform.rotation.eulerAngles.z; }
			set
			{
				if (value < 0)
				{
					value += 360;
				}

				Rotator.transform.rotation = Quaternion.Euler(0, 0, value);
			}
		}

		public bool IsRunning { get; private set; }


		/// <summary>
		/// Fill amounts are fractions of a full circle, so 90 degrees gives 0.25. The big ring is
		/// turned by 180 + big/2, which is 225 for a big arc of 90. The small ring is turned back
		/// from that by the offset, to 202.5 when the offset is 22.5. This method also stores
		/// defreeOffsetSmallArea, which IsSmallArea reads.
		/// </summary>
		private void SetRings()
		{
			RingBig.fillAmount = degreeBigArea / 360;
			RingSmall.fillAmount = degreeSmallArea / 360;

		    float degreeBigOffset = 180 + degreeBigArea / 2;
		    RingBig.transform.localRotation = Quaternion.Euler(0, 0, degreeBigOffset);

		    defreeOffsetSmallArea = (degreeBigArea - degreeSmallArea) * offsetSmallArea;
			float degreeSmallOffset = degreeBigOffset - defreeOffsetSmallArea;
			RingSmall.transform.localRotation = Quaternion.Euler(0, 0, degreeSmallOffset);
		}

		public void SetRotation(int startRotation)
		{
		    DiscRotation = startRotation;
		}

        /// <summary>
        /// Calls SetRings first, so defreeOffsetSmallArea is up to date even if no area setter has
        /// run.
        /// </summary>
        public void StartReel(int startRotationSpeed, int startRotation)
		{
			IsRunning = true;

			SetRings();

			// start rotation
			RoateSpeed = startRotationSpeed;

		    DiscRotation = startRotation;
		}

		public void StopReel()
		{
			IsRunning = false;

			RoateSpeed = 0;

			KillSmallAreaTween();
			KillBigAreaTween();
			KillShakeTween();
		}

		/// <summary>
		/// Pause stops the disc, because Update checks IsRunning, and pauses the marker shake. It
		/// keeps RoateSpeed, and taps are ignored until Resume.
		/// </summary>
		public void Pause()
		{
			IsRunning = false;
			if (markerTween != null)
			{
				markerTween.Pause();
			}
		}

		public void Resume()
		{
			IsRunning = true;
			if (markerTween != null)
			{
				markerTween.Play();
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (!IsRunning)
			{
				return;
			}

			HitReel();
		}

		private void HitReel()
		{
			// The signed marker-to-disc angle is shifted by half the big arc, so the big zone maps
			// to the range 0 to degreeBigArea. For a big arc of 90, signed angles from -45 to 45
			// become 0 to 90.
			var markerAngle = GetMarkerAngle();
			markerAngle += degreeBigArea / 2;

		    ReelHitResult result;
            // The small zone is tested first because it lies inside the big zone. Otherwise every
            // FULL hit would be reported as MEDIUM.
            if (IsSmallArea(markerAngle))
			{
				result = ReelHitResult.FULL;

                ReelContainer.DOShakeAnchorPos(0.1f, new Vector3(10, 10), 10, 90, false, true);
            }
            else if (IsBigArea(markerAngle))
			{
				result = ReelHitResult.MEDIUM;

                ReelContainer.DOShakeAnchorPos(0.1f, new Vector3(10, 10), 10, 90, false, true);
            }
			else // MISS
			{
				result = ReelHitResult.MISS;

                // A miss shakes the container longer and harder (0.3 s, strength 25) than a hit
                // does (0.1 s, strength 10).
                ReelContainer.DOShakeAnchorPos(0.3f, new Vector3(25, 25, 0), 10, 90, false, true);
            }

            // NullSafeInvoke is used, so a hit with no subscribers is allowed.
            OnHitReel.NullSafeInvoke(result);
        }

		private bool IsBigArea(float markerAngle)
		{
			// The bounds are strict, so an angle exactly on an edge does not count as inside.
			return markerAngle > 0 && markerAngle < degreeBigArea;
		}

		private bool IsSmallArea(float markerAngle)
		{
			return markerAngle > defreeOffsetSmallArea && markerAngle < defreeOffsetSmallArea + degreeSmallArea;
		}

		private void Update()
		{
			if (!IsRunning)
			{
				return;
			}

			DiscRotation += Time.deltaTime * roateSpeed;
		}

		/// <summary>
		/// The first vector comes from the marker rotation and the second from the disc rotation.
		/// Vector2.Angle returns 0 to 180, and the sign of the cross product's z flips the result
		/// to give a signed -180 to 180.
		/// </summary>
		private float GetMarkerAngle()
		{
			Vector2 discForwardVector = MathHelper.DegreeToVector2(MarkerRotation);
			Vector2 markerForwardVector = MathHelper.DegreeToVector2(DiscRotation);

			var angle = Vector2.Angle(discForwardVector.normalized, markerForwardVector.normalized);

			if (Vector3.Cross(discForwardVector, markerForwardVector).z < 0)
			{
				angle = -angle;
			}

			return angle;
		}

		/// <summary>
		/// percent multiplies the current size, so 0.5 on 45 degrees tweens to 22.5. Each tween
		/// step still goes through the clamping setter.
		/// </summary>
		public void ChangeSmallArea(float percent, float time = 0.3f)
		{
			var newDegrees = DegreeSmallArea * percent;

			DOTween.To(() => DegreeSmallArea, x => DegreeSmallArea = x, newDegrees, time);
		}

		public void ChangeBigArea(float percent, float time = 0.3f)
		{
			var newDegrees = DegreeBigArea * percent;

			DOTween.To(() => DegreeBigArea, x => DegreeBigArea = x, newDegrees, time);
		}

		/// <summary>
		/// The loop runs forever, spending half the interval going from `from` to `to` and half
		/// coming back. The size is set to `from` first so the loop starts at a known value. The
		/// sequence is stored so that KillSmallAreaTween or StopReel can end it.
		/// </summary>
		public void PulsateSmallArea(float from, float to, float interval = 1f)
		{
			KillSmallAreaTween();

			DegreeSmallArea = from;
			var sequence = DOTween.Sequence();
			sequence
				.Append(DOTween.To(() => DegreeSmallArea, x => DegreeSmallArea = x, to, interval / 2))
				.Append(DOTween.To(() => DegreeSmallArea, x => DegreeSmallArea = x, from, interval / 2))
				.SetLoops(-1);
			smallAreaTween = sequence;
		}

		public void KillSmallAreaTween()
		{
			if (smallAreaTween != null)
			{
				smallAreaTween.Kill();
			}
		}

		public void PulsateBigArea(float from, float to, float interval = 1f)
		{
			KillBigAreaTween();

			DegreeBigArea = from;
			var sequence = DOTween.Sequence();
			sequence
				.Append(DOTween.To(() => DegreeBigArea, x => DegreeBigArea = x, to, interval / 2))
				.Append(DOTween.To(() => DegreeBigArea, x => DegreeBigArea = x, from, interval / 2))
				.SetLoops(-1);
			bigAreaTween = sequence;
		}

		public void KillBigAreaTween()
		{
			if (bigAreaTween != null)
			{
				bigAreaTween.Kill();
			}
		}

		/// <summary>
		/// Stores the rest angle that later shakes centre on, and cancels any running shake before
		/// placing the marker.
		/// </summary>
		public void SetMarker(float position)
		{
			fixedMarkerRotation = position;
			KillShakeTween();
			MarkerRotation = position;
		}

		public void ShakeMarker(float angle, float time)
		{
			shakeAngle = angle;
			shakeTime = time;
			StartShakeTween();
		}

		private void StartShakeTween()
		{
			// Returns if a leg is still running. A ShakeMarker call during a shake therefore only
			// changes the angle and time used by the next leg.
			if (markerTween != null)
			{
				return;
			}

			// from angle or to angle needs to be fixedMarkerRotation in order to get the correct speed between from and to,
			// because otherwise the time between start and end will change quite a bit
			var angle = fixedMarkerRotation + shakeAngle / 2 * shakeDir;
			float time = shakeTime * Math.Abs(MarkerRotation - angle) / shakeAngle;

			markerTween = DOTween.To(() => MarkerRotation, x => MarkerRotation = x, angle, time)
				.OnComplete(OnShakeTweenComplete)
				.SetEase(Ease.Linear);

			shakeDir *= -1;
		}

		private void OnShakeTweenComplete()
		{
			// markerTween is cleared first so that the guard in StartShakeTween lets the next leg
			// begin. The shake keeps going until both values are negative, or until KillShakeTween
			// runs from SetMarker or StopReel.
			markerTween = null;
			if (shakeTime < 0 && shakeAngle < 0)
			{
				return;
			}
			StartShakeTween();
		}

		private void KillShakeTween()
		{
			if (markerTween == null)
			{
				return;
			}
			markerTween.Kill();
			markerTween = null;
		}

		/// <summary>
		/// This tween is not tracked and does not change fixedMarkerRotation. A later shake still
		/// centres on the last SetMarker position.
		/// </summary>
		public void MoveMarker(float position, float time = 0.3f)
		{
			var angle = position;

			DOTween.To(() => MarkerRotation, x => MarkerRotation = x, angle, time).SetEase(Ease.InCubic);
		}
	}
}
