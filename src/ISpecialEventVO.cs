/*
 * Time-bounded special event: type, instance number, local start and end times, level range,
 * popups to show, and a panel icon, filled from a JSON string through ParseEventInfo.
 */
using System;

namespace Briletec {
	public interface ISpecialEventVO {
		SpecialEventType EventType { get; }
		int EventInstance { get; set; }
		DateTime LocalStartTime { get; set; }
		DateTime LocalEndTime { get; set; }
		bool IsRunning();
		TimeSpan GetTimeLeft();
		PopupNameEnum StartupPopup { get; }
		PopupNameEnum PanelPopup { get; }
		int StartupPopupInterval { get; }
		bool IsInEventList { get; }
		string PanelIcon { get; }
		int MinLevel { get; }
		int MaxLevel { get; }
		bool IsForLevel(int playerLevel);
		void ParseEventInfo(string eventInfoJson);
	}
}
