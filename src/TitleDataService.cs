/*
 * Turns the title-data dictionary delivered with a login into typed objects: each known key's JSON
 * string is deserialized with Newtonsoft.Json into the matching class and exposed as a property. A
 * missing key or unparsable JSON both leave that property null, and the latter is also reported to
 * the tracking service.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Zenject;

namespace Briletec
{
    public class TitleDataService
    {
        public TitelDataAppInfo TitelDataAppInfo { get; private set; }
        public TitleDataSpecialEvents TitleDataSpecialEvents { get; private set; }

        [Inject]
        TrackingService trackingService;

        public void ParseTitleData(Dictionary<string, string> titleData)
        {
            // A null dictionary keeps the previous values; otherwise both properties are replaced,
            // so a key absent from this dictionary resets its property to null.
            if (titleData == null) return;

            TitelDataAppInfo = ParseAppInfo(titleData);
            TitleDataSpecialEvents = ParseSpecialEvents(titleData);
        }

        TitelDataAppInfo ParseAppInfo(Dictionary<string, string> titleData)
        {
            TitelDataAppInfo ret = null;
            string json;
            titleData.TryGetValue(TitelDataAppInfo.Id, out json);

            if (json != null)
            {
                try
                {
                    // A malformed string throws here and ends in the catch below; the JSON literal
                    // null gives a null result without an exception.
                    ret = JsonConvert.DeserializeObject<TitelDataAppInfo>(json);
                }
                catch (Exception)
                {
                    trackingService.TrackException("ParseAppInfo");
                }
            }

            return ret;
        }

        TitleDataSpecialEvents ParseSpecialEvents(Dictionary<string, string> titleData)
        {
            TitleDataSpecialEvents ret = null;
            string json;
            titleData.TryGetValue(TitleDataSpecialEvents.Id, out json);

            if (json != null)
            {
                try
                {
                    ret = JsonConvert.DeserializeObject<TitleDataSpecialEvents>(json);
                }
                catch (Exception)
                {
                    trackingService.TrackException("ParseSpecialEvents");
                }
            }

            return ret;
        }
    }
}
