/*
 * Shop reached as a screen. Its only panel is the bottom bar, and its screen properties carry a
 * shop source that SetProperties hands to the shop popup it opens.
 */
using UnityEngine;

namespace Briletec
{
    public class ShopScreenProperties : IScreenProperties
    {
        public readonly ShopSource Target;

        public ShopScreenProperties(ShopSource target)
        {
            Target = target;
        }
    }

    public class ShopScreenView : ScreenView
    {
        void Awake()
        {
            viewName = ScreenNameEnum.ShopScreen.ToString();

            ActivePanels.Clear();
            ActivePanels.Add(PanelNameEnum.BottomBarPanel);
        }

        public override void SetProperties(IScreenProperties properties)
        {
            // Direct cast, so properties of any other type throw InvalidCastException.
            ShopScreenProperties shopScreenProperties = (ShopScreenProperties)properties;
            openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ShopPopup, new ShopPopupProperties(false, shopScreenProperties.Target)));
        }
    }
}
