/*
 * Builds special events from title data and tracks which of them are running. After the game
 * loads, each server-time update re-parses the events with times shifted by the server delta,
 * rebuilds RunningEvents and shows the startup popups once. Every running event gets a timer named
 * by a prefix plus the event type. When such a timer finishes, the running list is rebuilt, and a
 * per-second check starts events that have begun since the last rebuild. Nothing is persisted:
 * GetPO returns an empty object and FillFromPO ignores its input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Briletec;
using Briletec.Definition;
using Briletec.Persistence;
using Object = System.Object;

namespace Briletec
{
    public class SpecialEventsService : PersistentModel<SpecialEventsServicePO>
    {
        private const string TimerPrefix = "SpecialEventTimerId_";

        [Inject] private SpecialEventsUpdatedSignal specialEventsUpdatedSignal;
        [Inject] private OpenPopupSignal openPopupSignal;
        [Inject] private PlayFabService playFabService;
        [Inject] private TitleDataService titleDataService;
        [Inject] private TimerService timerService;
        [Inject] private TimerFinishedSignal timerFinishedSignal;
        [Inject] private PlayerService playerService;
        [Inject] private UpdateEverySecondSignal updateEverySecondSignal;
        [Inject] private ApplicationGameLoadedSignal applicationGameLoadedSignal;

        /// <summary>
        /// Every event parsed from title data, running or not; it is replaced on each server-time
        /// update.
        /// </summary>
        public readonly List<ISpecialEventVO> EventList = new List<ISpecialEventVO>();
        /// <summary>
        /// The events from EventList that are running and match the player's level.
        /// </summary>
        public readonly List<ISpecialEventVO> RunningEvents = new List<ISpecialEventVO>();
        
        /// <summary>
        /// Limits ShowStartupPopups to a single pass for the lifetime of this instance.
        /// </summary>
        bool startupPopupsShown;

        /// <summary>
        /// Only subscribes to signals; no events exist until the game-loaded signal and server time
        /// arrive.
        /// </summary>
        public void InitDefinitions()
        {
            timerFinishedSignal.Listen(OnTimerFinished);
            updateEverySecondSignal.Listen(OnUpdateEverySecond);
            applicationGameLoadedSignal.Listen(OnApplicationGameLoaded);
        }

        private void OnUpdateEverySecond()
        {
            CheckStartingEvents();
        }

        private void OnApplicationGameLoaded()
        {
            // Subscribes to later server-time changes and also handles the current time right away
            // if it is already known, so events load in either order.
            playFabService.ServerTimeUpdated += OnServerTimeUpdated;
            if (playFabService.HasServerTime())
            {
                OnServerTimeUpdated();
            }
        }

        public ISpecialEventVO GetRunningEvent(SpecialEventType specialEventType)
        {
            // Returns the first running event of that type, or null when there is none.
            return RunningEvents.Find(e => e.EventType == specialEventType);
        }



        private void OnTimerFinished(TimerVO timerVO)
        {
            // Shop and other timers share this signal, so only ids with the special-event prefix
            // trigger a rebuild.
            if(timerVO.TimerId.Contains(TimerPrefix))
                CheckRunningEvents();
        }

        private void CheckRunningEvents()
        {
            // The list is cleared and rebuilt, so events that ended or no longer match the
            // player's level drop out.
            RunningEvents.Clear();
            foreach (ISpecialEventVO specialEvent in EventList)
            {
                if (specialEvent.IsRunning() && specialEvent.IsForLevel(playerService.PlayerLevel))
                {
                    StartEvent(specialEvent);
                }
                else if (GetRunningEvent(specialEvent.EventType) == null)
                {
                    // Timer ids depend only on the event type, so this deletes the timer only when
                    // no event of the same type is already running.
                    timerService.DeleteTimer(GetTimerId(specialEvent));
                }
            }

            specialEventsUpdatedSignal.Fire();
        }

        /// <summary>
        /// Runs every second and only adds events, firing the update signal once for each event it
        /// starts; removal happens in CheckRunningEvents.
        /// </summary>
        private void CheckStartingEvents()
        {
            foreach (ISpecialEventVO specialEvent in EventList)
            {
                if (specialEvent.IsRunning() && specialEvent.IsForLevel(playerService.PlayerLevel) && !RunningEvents.Contains(specialEvent))
                {
                    StartEvent(specialEvent);
                    specialEventsUpdatedSignal.Fire();
                }
            }
        }

        private void StartEvent(ISpecialEventVO specialEventVO)
        {
            RunningEvents.Add(specialEventVO);
            // The timer runs until the event's end, with the seconds truncated, e.g. 3600.7
            // becomes 3600; when it finishes, OnTimerFinished rebuilds the list.
            timerService.AddTimer(GetTimerId(specialEventVO), (int) specialEventVO.GetTimeLeft().TotalSeconds, true);
        }

        public void ShowStartupPopups()
        {
            if (RunningEvents.Count > 0 && !startupPopupsShown)
            {
                // Set before any popup opens; because it never resets, later server-time updates
                // do not show the popups again.
                startupPopupsShown = true;

                foreach (ISpecialEventVO specialEvent in RunningEvents)
                {
                    // Events without a startup popup, such as the artifact event, are skipped.
                    if (specialEvent.StartupPopup != PopupNameEnum.None)
                    {
                        openPopupSignal.Fire(new OpenPopupSignal.Parameter(specialEvent.StartupPopup, new EventPopupProperties(specialEvent)));
                    }
                }
            }
        }

        private string GetTimerId(ISpecialEventVO specialEventVO)
        {
            // Uses the enum name, e.g. SpecialEventTimerId_PrimeTime, so events of the same type
            // share one timer id.
            return TimerPrefix + specialEventVO.EventType;
        }

        private void OnServerTimeUpdated()
        {
            // Parsing fills EventList, the check builds RunningEvents from it, and the popups read
            // RunningEvents, so this order is needed.
            ParseEvents();
            CheckRunningEvents();
            ShowStartupPopups();
        }

        private void ParseEvents()
        {
            EventList.Clear();
            var specialEvents = titleDataService.TitleDataSpecialEvents;
            // When the title data has no special events, EventList stays empty.
            if (specialEvents != null)
            {
                foreach (TitleDataEventInfo titleDataEventInfo in specialEvents.Events)
                {

                    ISpecialEventVO specialEvent = BuildEventVO(titleDataEventInfo);
                    if (specialEvent != null)
                    {
                        EventList.Add(specialEvent);
                    }
                }
            }
        }

        private ISpecialEventVO BuildEventVO(TitleDataEventInfo titleDataEventInfo)
        {
            ISpecialEventVO specialEventVO = null;

            // Ids other than PrimeTime and ArtifactEvent leave the result null, and ParseEvents
            // skips them.
            SpecialEventType eventType = (SpecialEventType)titleDataEventInfo.Id;
            switch (eventType)
            {
                case SpecialEventType.PrimeTime:
                    specialEventVO = new PrimeTimeEventVO();
                    break;
                case SpecialEventType.ArtifactEvent:
                    specialEventVO = new ArtifactEventVO();
                    break;
            }

            if (specialEventVO != null)
            {
                specialEventVO.EventInstance = titleDataEventInfo.Inst;
                // DateTime.Parse uses the current culture. DeltaServerTime seconds are added to
                // both bounds before they are compared with DateTime.Now, e.g. a delta of -30
                // moves 12:00:00 to 11:59:30.
                DateTime startDateTime = DateTime.Parse(titleDataEventInfo.Start);
                specialEventVO.LocalStartTime = startDateTime.AddSeconds(playFabService.DeltaServerTime);
                DateTime endDateTime = DateTime.Parse(titleDataEventInfo.End);
                specialEventVO.LocalEndTime = endDateTime.AddSeconds(playFabService.DeltaServerTime);
                // A null payload leaves EventInfo unset, and PrimeTimeEventVO.GetHcPackages reads
                // EventInfo.
                specialEventVO.ParseEventInfo(titleDataEventInfo.EventInfo);
                Debug.Log("Event: " + specialEventVO.EventType + " Ends local time: " + specialEventVO.LocalEndTime + " Seconds till end: " + specialEventVO.GetTimeLeft().TotalSeconds + " isRunning:" + specialEventVO.IsRunning());
            }

            return specialEventVO;
        }

        public override SpecialEventsServicePO GetPO()
        {
            return new SpecialEventsServicePO();
        }

        public override void FillWithDefaults()
        {
        }

        public override void FillFromPO(SpecialEventsServicePO po)
        {
        }
    }
}
