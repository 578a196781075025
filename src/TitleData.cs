/*
 * Plain data classes that Newtonsoft.Json fills from PlayFab title-data entries; each top-level
 * class's static Id is the title-data key whose JSON string it is read from.
 */
using System.Collections.Generic;
using Briletec;
using PlayFab.ClientModels;
using UnityEngine;
using Zenject;

namespace Briletec {
        public class TitelDataAppInfo {
            public static readonly string Id = "AppInfo";

            public int MinVersion;
            /// <summary>
            /// Starts as an empty list, so it is not null when the JSON omits the field.
            /// </summary>
            public List<int> InvalidVersions = new List<int>();
        }

        public class TitleDataSpecialEvents {
            public static readonly string Id = "SpecialEvents";

            public List<TitleDataEventInfo> Events;
        }

        public class TitleDataEventInfo {
            public int Id;
            public int Inst;
            public string Start;
            public string End;
            public bool IsOver;
            public string EventInfo;
        }
}
