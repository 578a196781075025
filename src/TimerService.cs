using System;
using System.Collections.Generic;
using System.Linq;
using Briletec.Persistence;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Named countdowns. Each tick removes the timers whose end has passed and fires
    /// TimerFinishedSignal for each; listeners tell their timers apart by TimerId. Saved timers
    /// keep their end time, so one that ran out while the game was closed is simply gone after
    /// loading, and its owner finds GetTimer returning null.
    /// </summary>
    public class TimerService : PersistentModel<TimerServicePO>, ITickable
    {
        [Inject]
        private TimerFinishedSignal timerFinishedSignal;

        private readonly Dictionary<string, TimerVO> timers = new Dictionary<string, TimerVO>();

        /// <summary>
        /// Starts a timer, replacing a running one with the same id. Session timers (collectables,
        /// special events) are rebuilt by their owners each session and so are not saved.
        /// </summary>
        public void AddTimer(string timerId, int seconds, bool isSessionTimer = false)
        {
            timers[timerId] = new TimerVO(timerId, DateTime.UtcNow.AddSeconds(seconds), isSessionTimer);
            if (!isSessionTimer)
            {
                PersistModel();
            }
        }

        /// <summary>
        /// Null when no timer with this id runs. An ended timer is returned, with no time left,
        /// until the next tick finishes it.
        /// </summary>
        public TimerVO GetTimer(string timerId)
        {
            TimerVO timerVO;
            timers.TryGetValue(timerId, out timerVO);
            return timerVO;
        }

        public bool HasTimer(string timerId)
        {
            return timers.ContainsKey(timerId);
        }

        /// <summary>
        /// Removes the timer without firing TimerFinishedSignal.
        /// </summary>
        public void DeleteTimer(string timerId)
        {
            TimerVO timerVO = GetTimer(timerId);
            if (timerVO != null)
            {
                timers.Remove(timerId);
                if (!timerVO.IsSessionTimer)
                {
                    PersistModel();
                }
            }
        }

        /// <summary>
        /// Ends the timer now, as if its time had run out, so TimerFinishedSignal fires.
        /// </summary>
        public void FinishTimer(string timerId)
        {
            TimerVO timerVO = GetTimer(timerId);
            if (timerVO != null)
            {
                FinishTimers(new List<TimerVO> {timerVO});
            }
        }

        public void Tick()
        {
            if (timers.Count == 0)
                return;

            List<TimerVO> endedTimers = timers.Values.Where(timerVO => timerVO.HasEnded()).OrderBy(timerVO => timerVO.EndTimeUtc).ToList();
            if (endedTimers.Count > 0)
            {
                FinishTimers(endedTimers);
            }
        }

        /// <summary>
        /// All timers are removed before the first signal fires, so every listener already sees
        /// them gone and may start a new timer under the same id.
        /// </summary>
        private void FinishTimers(List<TimerVO> timerVOs)
        {
            foreach (TimerVO timerVO in timerVOs)
            {
                timers.Remove(timerVO.TimerId);
            }

            if (timerVOs.Any(timerVO => !timerVO.IsSessionTimer))
            {
                PersistModel();
            }

            foreach (TimerVO timerVO in timerVOs)
            {
                timerFinishedSignal.Fire(timerVO);
            }
        }

        #region PersistenceI
        public override TimerServicePO GetPO()
        {
            TimerServicePO po = new TimerServicePO();
            foreach (TimerVO timerVO in timers.Values)
            {
                if (timerVO.IsSessionTimer) {continue;}
                po.Timers.Add(new TimerPO
                {
                    Id = timerVO.TimerId,
                    EndTime = timerVO.EndTimeUtc.ToBinary()
                });
            }
            return po;
        }

        /// <summary>
        /// Timers that ended while the game was closed are dropped without a signal; their owners
        /// check for the missing timer after loading.
        /// </summary>
        public override void FillFromPO(TimerServicePO po)
        {
            foreach (TimerPO timerPO in po.Timers)
            {
                TimerVO timerVO = new TimerVO(timerPO.Id, DateTime.FromBinary(timerPO.EndTime), false);
                if (!timerVO.HasEnded())
                {
                    timers[timerVO.TimerId] = timerVO;
                }
            }
        }
        #endregion
    }
}
