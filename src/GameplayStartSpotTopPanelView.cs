/*
 * Top panel for the spot start screen; it only sets its panel name in Awake and adds no other
 * behaviour.
 */
using Zenject;
using UnityEngine;
using UnityEngine.UI;

namespace Briletec
{
    public class GameplayStartSpotTopPanelView : PanelView
    {
        public GameplayStartSpotTopPanelView()
        {
        }

        public void Awake()
        {
            viewName = PanelNameEnum.GameplayStartSpotTopPanel.ToString();
        }
    }
}
