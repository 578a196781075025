/*
 * Local notification kinds with fixed ids 100 to 104, independent of declaration order.
 */
namespace Briletec {
	public enum LocalNotificationType {
		OneDayReminder = 100,
		EnergyIsFull = 101,
		ShipsReady = 102,
		ShipsLeftToSend = 103,
		SevenDayReminder = 104
	}
}
