/*
 * Ticked by Zenject every frame; it fires UpdateEverySecondSignal once the scheduled time has
 * passed, then sets the next one for a second later.
 */
using System;
using Zenject;

namespace Briletec
{
  public class TickerService : ITickable
  {
    [Inject]
    private UpdateEverySecondSignal updateEverySecondSignal;

    private DateTime nextUpdateEverySecond = DateTime.Now;

    public void Tick()
    {
      if (DateTime.Now > nextUpdateEverySecond)
      {
        updateEverySecondSignal.Fire();
        // The next time is counted from now, not from the previous target, so a long frame delays
        // later signals instead of firing several to catch up.
        nextUpdateEverySecond = DateTime.Now.AddSeconds(1);
      }
    }
  }
}
