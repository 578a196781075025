/*
 * Checks the start-up path. A boot must log in to PlayFab and fill the services from the game
 * data, a service change must appear in the active save game and read back, and a broken balancing
 * file must stop loading. The last test points the data location at a copied folder through an
 * environment variable before booting. It clears the variable in finally so later tests read the
 * normal data.
 */
using System;
using System.IO;
using System.Xml;
using Briletec.Persistence;
using Briletec.Start;
using PlayFab;
using UnityEngine;
using Xunit;

namespace Briletec.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void BootLogsInAndFillsTheServicesFromTheData()
        {
            Assert.True(PlayFabClientAPI.IsClientLoggedIn());
            Assert.False(string.IsNullOrEmpty(Get<SaveGameModel>().ActiveSaveGame.PlayFabId));
            Assert.NotEmpty(Get<FishService>().FishCollection);
            Assert.NotNull(Get<SpotService>().GetSpot(100));
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void AServiceChangeReachesTheSaveGameAndReadsBack()
        {
            CurrencyService currencyService = Get<CurrencyService>();
            currencyService.AddCurrency(CurrencyType.HC, 7);
            int hc = currencyService.GetCurrency(CurrencyType.HC).Amount;

            // The change appears in the save's currency list at the index of the HC enum value,
            // with no explicit save call.
            CurrencyServicePO saved = Get<SaveGameModel>().ActiveSaveGame.CurrencyServicePO;
            Assert.Equal(hc, saved.Currency[(int)CurrencyType.HC].Amount);

            // Filling the service from the saved object after zeroing it restores the 7 HC added.
            currencyService.SetCurrency(CurrencyType.HC, 0);
            currencyService.FillFromPO(saved);
            Assert.Equal(hc, currencyService.GetCurrency(CurrencyType.HC).Amount);
        }

        [Fact]
        public void AMalformedBalancingFileStopsTheLoading()
        {
            string data = CopyDataFolder();
            // The truncated XML makes the fish definitions unparseable. Loading must then fail
            // within 30 seconds with an XmlException recorded, possibly wrapped, which is why
            // GetBaseException is used.
            File.WriteAllText(Path.Combine(data, "AssetBundles", "Android", "balancingdefinitions", "FishDefinition.xml"), "<FishDefinitionList><Fish");
            Environment.SetEnvironmentVariable("BRILETEC_STREAMING_ASSETS_PATH", data);
            try
            {
                Game.Boot();
                Assert.False(Game.RunUntilLoaded(30f));
                Assert.Contains(EngineLoop.Exceptions, e => e.GetBaseException() is XmlException);
            }
            finally
            {
                Environment.SetEnvironmentVariable("BRILETEC_STREAMING_ASSETS_PATH", null);
            }
        }
    }
}
