/*
 * Shows a chance as two radial fill amounts, and spins an indicator a given number of full turns
 * plus a fraction of a turn with DOTween. RollComplete is raised when the spin ends.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Briletec
{
  public class RollChanceWidget : MonoBehaviour
  {
    public Image ChanceImage;
    public Image ChanceWithBonusImage;
    public GameObject ChanceIndicator;

    public void SetChance(float regular, float bonus)
    {
      ChanceImage.fillAmount = regular;
      ChanceWithBonusImage.fillAmount = bonus;
    }

    public void Roll(float timeInSeconds, float percent, int rotations, int direction = 1)
    {
      if (!ChanceIndicator)
      {
        // Without an indicator there is no spin, and RollComplete is never raised.
        return;
      }

      ChanceIndicator.SetActive(true);
      ChanceIndicator.transform.rotation = Quaternion.identity;
      // For example, 3 rotations and a percent of 0.25 give 1170 degrees; a direction of -1 spins
      // the same distance the other way.
      var angle = 360 * rotations + percent * 360f;
      var t = new Vector3(0f, 0f, angle * direction);
      // FastBeyond360 keeps the full turns instead of taking the shortest path. OutQuint slows the
      // spin near the end, and the rotation always starts from identity.
      ChanceIndicator.transform.DORotate(t, timeInSeconds, RotateMode.FastBeyond360).SetEase(Ease.OutQuint).OnComplete(OnRollComplete);
    }

    private void OnRollComplete()
    {
      ActionExtensions.NullSafeInvoke(RollComplete);
    }

    public event Action RollComplete;
  }
}
