/*
 * Lets a popup be opened through screen navigation. The screen properties carry a popup name and
 * the popup's own properties, and SetProperties fires the open-popup signal with them.
 */
using UnityEngine;

namespace Briletec
{
    public class PopupScreenProperties : IScreenProperties
    {
        public readonly PopupNameEnum PopupNameEnum;
        public readonly IPopupProperties PopupProperties;

        public PopupScreenProperties(PopupNameEnum popupNameEnum, IPopupProperties popupProperties)
        {
            this.PopupNameEnum = popupNameEnum;
            this.PopupProperties = popupProperties;
        }
    }

    public class PopupScreenView : ScreenView
    {
        void Awake()
        {
            viewName = ScreenNameEnum.PopupScreen.ToString();
        }

        public override void SetProperties(IScreenProperties properties)
        {
            // Direct cast, so passing any other IScreenProperties type throws
            // InvalidCastException.
            PopupScreenProperties popupScreenProperties = (PopupScreenProperties)properties;
            openPopupSignal.Fire(new OpenPopupSignal.Parameter(popupScreenProperties.PopupNameEnum, popupScreenProperties.PopupProperties));
        }
    }
}
