/*
 * One row in the player stats list, showing a name and a value.
 */
using TMPro;
using UnityEngine;

namespace Briletec
{
  public class PlayerStatListItemView : MonoBehaviour
  {
    public TextMeshProUGUI NameText;
    public TextMeshProUGUI ValueText;

    public void SetProperties(string nameText, string valueText)
    {
      NameText.text = nameText;
      ValueText.text = valueText;
    }
  }
}
