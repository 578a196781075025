/*
 * Defines the artifact event: the constructor sets fixed defaults, and an optional JSON payload is
 * deserialized into a piece count.
 */
using Newtonsoft.Json;

namespace Briletec
{
    public class ArtifactEventVO : AbstractSpecialEventVO, ISpecialEventVO
    {

        public ArtifactEventVO()
        {
            EventType = SpecialEventType.ArtifactEvent;
            StartupPopup = PopupNameEnum.None;
            PanelPopup = PopupNameEnum.None;
            StartupPopupInterval = 86400;
            IsInEventList = true;
            // With both bounds at int.MaxValue, IsForLevel is true only for a player level equal
            // to int.MaxValue.
            MinLevel = int.MaxValue;
            MaxLevel = int.MaxValue;
        }

        public ArtifactEventInfo EventInfo { get; private set; }

        public void ParseEventInfo(string eventInfoJson)
        {
            // A null payload leaves EventInfo as it was, which is null on a new instance.
            if (eventInfoJson != null)
            {
                EventInfo = JsonConvert.DeserializeObject<ArtifactEventInfo>(eventInfoJson);
            }
        }

        public class ArtifactEventInfo
        {
            public int Pieces;
        }
    }
}
