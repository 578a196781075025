/*
 * Currency header panel that sets its panel name in its constructor rather than in Awake and adds
 * no behaviour.
 */
namespace Briletec
{
	public class TopBarHeaderCurrencyPanelView : PanelView
	{
		public TopBarHeaderCurrencyPanelView()
		{
            viewName = PanelNameEnum.TopBarHeaderCurrencyPanel.ToString();
		}
	}
}
