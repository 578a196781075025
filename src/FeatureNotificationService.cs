/*
 * Keeps the device's local notifications in step with game state, with at most one pending
 * notification per type because the enum value is used as the notification id. Initialize
 * subscribes to currency, spot, product and permission changes. InitialNotificationsCheck clears
 * everything, schedules the retention, energy and ship reminders afresh, and starts reacting to
 * pause events. Every schedule first cancels the same id, so repeated checks replace notifications
 * rather than stack them.
 */
using System.Collections.Generic;
using Zenject;

namespace Briletec
{
	public class FeatureNotificationService : IInitializable
	{
		[Inject] private ILocalNotificationService localNotificationService;
		[Inject] private ApplicationPauseStatusChangedSignal applicationPauseStatusChangedSignal;
		[Inject] private CurrencyService currencyService;
		[Inject] private CurrencyUpdatedSignal currencyUpdatedSignal;
		[Inject] private ShipService shipService;
		[Inject] private PlayerService playerService;
		[Inject] private TimerService timerService;
		[Inject] private SpotService spotService;
		[Inject] private SpotUpdatedSignal spotUpdatedSignal;
		[Inject] private ProductGrantedSignal productGrantedSignal;

		/// <summary>
		/// Hooks later state changes; the pause signal is hooked separately in
		/// InitialNotificationsCheck, so pause handling starts only once that has run.
		/// </summary>
		public void Initialize()
		{
			currencyUpdatedSignal.Listen(OnCurrencyUpdated);
			spotUpdatedSignal.Listen(OnSpotUpdated);
			productGrantedSignal.Listen(OnProductGranted);
			localNotificationService.NotificationEnableStatusChanged += OnNotificationEnableStatusChanged;
		}

		public void InitialNotificationsCheck()
		{
			// Clearing all pending notifications first means a type that is no longer relevant,
			// such as an energy reminder when energy is full, does not survive from earlier
			// scheduling.
			localNotificationService.CancelAllLocalnotifications();
			CheckOneDayRetentionNotification();
			CheckSevenDayRetentionNotification();
			CheckEnergyNotification();
			CheckShipColletableNotification();
			CancelLocalNotificationType(LocalNotificationType.ShipsLeftToSend);

			applicationPauseStatusChangedSignal.Listen(OnApplicationPaused);
		}

		private void OnNotificationEnableStatusChanged(bool enabled)
		{
			if(enabled)
				InitialNotificationsCheck();
		}

		/// <summary>
		/// Only a pause that will end in exit schedules the send-ships reminder; any other pause or
		/// resume cancels it.
		/// </summary>
		private void OnApplicationPaused(ApplicationPauseStatusChangedSignal.Parameter parameter)
		{
			if (parameter.IsPause && parameter.NextPauseIsExit)
				CheckSendShipNotification();
			else
				CancelLocalNotificationType(LocalNotificationType.ShipsLeftToSend);

		}

		private void OnCurrencyUpdated(CurrencyUpdatedSignal.Parameter parameter)
		{
			if (parameter.CurrencyType == CurrencyType.ENERGY)
				CheckEnergyNotification();
		}

		private void OnSpotUpdated(SpotVO spotVO)
		{
			CheckShipColletableNotification();
		}

		private void OnProductGranted(ProductGrantedSignal.Parameter parameter)
		{
			if(parameter.ProductDefinition.ProductId == ProductIds.LOCAL_PACKAGE_TIMER_BOX_BIG)
				CheckOneDayRetentionNotification();
		}

		private void CheckOneDayRetentionNotification()
		{
			// Uses the remaining time of the big timer box when that timer exists, otherwise a
			// full day (86400 seconds).
			TimerVO oneDayTimerVo = timerService.GetTimer(ProductIds.LOCAL_PACKAGE_TIMER_BOX_BIG);

			if (oneDayTimerVo != null)
				ScheduleLocalNotificationType(LocalNotificationType.OneDayReminder, (int)oneDayTimerVo.GetTimeLeft().TotalSeconds);
			else
				ScheduleLocalNotificationType(LocalNotificationType.OneDayReminder, 86400);
		}

		/// <summary>
		/// Fixed at 604800 seconds, seven days from the time of the check.
		/// </summary>
		private void CheckSevenDayRetentionNotification()
		{
			ScheduleLocalNotificationType(LocalNotificationType.SevenDayReminder, 604800);
		}

		private void CheckEnergyNotification()
		{
			CurrencyVO energyVO = currencyService.GetCurrency(CurrencyType.ENERGY);

			// A full energy bar needs no reminder; otherwise the reminder fires when the refill is
			// complete.
			if (energyVO.IsFull())
				CancelLocalNotificationType(LocalNotificationType.EnergyIsFull);
			else
			{
				int refillSeconds = (int)energyVO.GetTimeSpanUntilCompleteRefill().TotalSeconds;

				ScheduleLocalNotificationType(LocalNotificationType.EnergyIsFull, refillSeconds);
			}
		}

		private void CheckShipColletableNotification()
		{
			List<FishgroundVO> unlockedFishgrounds = spotService.GetUnlockedFishgrounds();

			// Only fishgrounds with a ship assigned (ShipId above 0) count.
			var occupiedFishgrounds = unlockedFishgrounds.FindAll((f) => { return f.ShipId > 0; });

			if (occupiedFishgrounds.Count > 0)
			{
				// int.MaxValue marks that no timer was found. Example: timers with 300 and 120
				// seconds left schedule the reminder in 120 seconds, and if none of the occupied
				// fishgrounds has a timer, the reminder is canceled.
				int closestShipTime = int.MaxValue;

				occupiedFishgrounds.ForEach((f) =>
				{
					TimerVO fishgroundTimer = timerService.GetTimer(f.TimerId);

					if (fishgroundTimer != null)
					{
						int timerSeconds = (int)fishgroundTimer.GetTimeLeft().TotalSeconds;

						if (timerSeconds < closestShipTime)
							closestShipTime = timerSeconds;
					}
				});

				if(closestShipTime != int.MaxValue)
					ScheduleLocalNotificationType(LocalNotificationType.ShipsReady, closestShipTime);
				else
					CancelLocalNotificationType(LocalNotificationType.ShipsReady);
			}
			else
				CancelLocalNotificationType(LocalNotificationType.ShipsReady);
		}

		private void CheckSendShipNotification()
		{
			// The reminder fires 10 seconds after the exit pause, and only from player level 3
			// with at least one free ship and one free fishground.
			if (playerService.PlayerLevel >= 3 && shipService.GetFreeShips().Count > 0 && spotService.GetFreeFishgrounds().Count > 0)
				ScheduleLocalNotificationType(LocalNotificationType.ShipsLeftToSend, 10);
			else
				CancelLocalNotificationType(LocalNotificationType.ShipsLeftToSend);
		}

		private void ScheduleLocalNotificationType(LocalNotificationType notificationType, int seconds)
		{
			//first make sure no old notification is overriden
			CancelLocalNotificationType(notificationType);

			// A zero or negative delay, such as an already elapsed timer, leaves the type canceled
			// instead of scheduling a notification.
			if (seconds <= 0)
				return;

			//then new will be scheduled
			switch (notificationType)
			{
				case LocalNotificationType.OneDayReminder:
					localNotificationService.ScheduleLocalNotification((int)notificationType, L10N.GetTextId("LocalNotificationType_OneDayReminder_Title"),
						L10N.GetTextId("LocalNotificationType_OneDayReminder_Message"), seconds);
					break;
				case LocalNotificationType.EnergyIsFull:
					localNotificationService.ScheduleLocalNotification((int)notificationType, L10N.GetTextId("LocalNotificationType_EnergyIsFull_Title"),
						L10N.GetTextId("LocalNotificationType_EnergyIsFull_Message"), seconds);
					break;
				case LocalNotificationType.ShipsReady:
					localNotificationService.ScheduleLocalNotification((int)notificationType, L10N.GetTextId("LocalNotificationType_ShipsReady_Title"),
						L10N.GetTextId("LocalNotificationType_ShipsReady_Message"), seconds);
					break;
				case LocalNotificationType.ShipsLeftToSend:
					localNotificationService.ScheduleLocalNotification((int)notificationType, L10N.GetTextId("LocalNotificationType_ShipsLeftToSend_Title"),
																		L10N.GetTextId("LocalNotificationType_ShipsLeftToSend_Message"), seconds);
					break;
				case LocalNotificationType.SevenDayReminder:
					localNotificationService.ScheduleLocalNotification((int)notificationType, L10N.GetTextId("LocalNotificationType_SevenDayReminder_Title"),
																		L10N.GetTextId("LocalNotificationType_SevenDayReminder_Message"), seconds);
					break;
			}
				
		}

		private void CancelLocalNotificationType(LocalNotificationType notificationType)
		{
			localNotificationService.CancelLocalNotification((int)notificationType);
		}
	}
}
