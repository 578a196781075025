/*
 * Defines the prime-time event. The constructor fixes its popups, its icon and a minimum player
 * level of 3, and the JSON payload supplies a bonus number. That bonus is appended to each of the
 * six hard-currency package ids, and the shop returns these ids instead of its base list while the
 * event runs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Briletec
{
    public class PrimeTimeEventVO : AbstractSpecialEventVO, ISpecialEventVO
    {
        public PrimeTimeEventVO()
        {
            EventType = SpecialEventType.PrimeTime;
            StartupPopup = PopupNameEnum.EventPrimeTimePopup;
            PanelPopup = PopupNameEnum.EventPrimeTimePopup;
            StartupPopupInterval = 0;
            PanelIcon = "EventIcon_PrimeTime";
            IsInEventList = true;
            MinLevel = 3;
            MaxLevel = int.MaxValue;
        }

        public PrimeTimeEventInfo EventInfo { get; private set; }

        public void ParseEventInfo(string eventInfoJson)
        {
            if (eventInfoJson != null)
            {
                EventInfo = JsonConvert.DeserializeObject<PrimeTimeEventInfo>(eventInfoJson);
            }
        }

        /// <summary>
        /// Requires ParseEventInfo to have set EventInfo first. For example, Bonus 20 turns each
        /// base id X into X + ".p20", in the same order as the base list.
        /// </summary>
        public List<string> GetHcPackages()
        {
            List<string> productIds = new List<string>()
            {
                ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_1 + ".p" + EventInfo.Bonus,
                ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_2 + ".p" + EventInfo.Bonus,
                ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_3 + ".p" + EventInfo.Bonus,
                ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_4 + ".p" + EventInfo.Bonus,
                ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_5 + ".p" + EventInfo.Bonus,
                ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_6 + ".p" + EventInfo.Bonus
            };

            return productIds;
        }

        public class PrimeTimeEventInfo
        {
            public int Bonus;
        }
    }
}
