/*
 * Loading stages declared as player data, then assets, then game init; Start is 0, the default.
 */
namespace Briletec
{
	public enum AppLoadingStep
	{
		Start,
		PlayerDataAuthProviderComplete,
		PlayerDataPlayFabComplete,
		PlayerDataComplete,
		AssetLoadingAssetBundleComplete,
		AssetLoadingSoundComplete,
		AssetLoadingLocaComplete,
		AssetLoadingBalancingComplete,
		AssetLoadingComplete,
		InitGame,
		InitGameProductsComplete,
		InitGameComplete
	}
}
