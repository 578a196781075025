/*
 * Shows a text overlay when ShowOverlayTextSignal fires. The container is placed at y 300, given
 * the signal's text and colour, and tweened up to y 400 over 1.2 seconds with an OutCubic ease,
 * after which it hides. A new signal kills the running sequence, so only the latest text animates.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Zenject;

namespace Briletec {
  public class OverlayTextView : MonoBehaviour {
    public GameObject Container;
    public TextMeshProUGUI TextField;

    [Inject]
    ShowOverlayTextSignal showOverlayTextSignal;

    RectTransform rectTransform;
    Sequence sequence;

    void Awake() {
      Container.gameObject.SetActive(false);
      rectTransform = Container.transform as RectTransform;
      showOverlayTextSignal.Listen(OnShowOverlayText);
    }

    void OnDestroy() {
      showOverlayTextSignal.Unlisten(OnShowOverlayText);
    }

    void OnShowOverlayText(ShowOverlayTextSignal.Parameter parameter) {
      if (sequence != null) {
        sequence.Kill();
      }
      Container.gameObject.SetActive(true);
      rectTransform.anchoredPosition = new Vector3(0, 300);
      TextField.text = parameter.Text;
      TextField.color = parameter.Color;

      Color flashColor = parameter.Color;
      flashColor.a = 0.2f;

      sequence = DOTween.Sequence();
      sequence.Insert(0, rectTransform.DOAnchorPosY(400, 1.2f).SetEase(Ease.OutCubic).OnComplete(() => {
        Container.gameObject.SetActive(false);
      }));
    }
  }
}
