/*
 * Rolls the gacha box with the signal's id through the gacha box service, then shows the rolled
 * result in the open-box popup.
 */
using Zenject;

namespace Briletec
{
    public class OpenGachaBoxHandler
    {
        [Inject]
        private GachaBoxService gachaBoxService;
        [Inject]
        private OpenPopupSignal openPopupSignal;

        public void Execute(OpenGachaBoxSignal.Parameter parameter)
        {
            GachaBoxVO gachaBoxVO = gachaBoxService.RollGachaBox(parameter.GachaBoxId);

            openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.OpenBoxPopup, new OpenBoxPopupProperties(gachaBoxVO)));
        }
    }
}
