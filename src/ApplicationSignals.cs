using Zenject;

namespace Briletec
{
    /// <summary>
    /// Fired once when the loading sequence is done and the game is playable.
    /// </summary>
    public class ApplicationGameLoadedSignal : Signal<ApplicationGameLoadedSignal>{}

    /// <summary>
    /// Fired by ApplicationService when the app goes to the background or comes back.
    /// </summary>
    public class ApplicationPauseStatusChangedSignal : Signal<ApplicationPauseStatusChangedSignal.Parameter, ApplicationPauseStatusChangedSignal>
    {
        public class Parameter
        {
            public readonly bool IsPause;
            /// <summary>
            /// Set when this pause is expected to end the session.
            /// </summary>
            public readonly bool NextPauseIsExit;
            /// <summary>
            /// Seconds of the session that ends with this pause; 0 on resume.
            /// </summary>
            public readonly int SessionTimeInSeconds;

            public Parameter(bool isPause, bool nextPauseIsExit, int sessionTimeInSeconds)
            {
                IsPause = isPause;
                NextPauseIsExit = nextPauseIsExit;
                SessionTimeInSeconds = sessionTimeInSeconds;
            }
        }
    }

    /// <summary>
    /// The Android back key.
    /// </summary>
    public class PhoneBackButtonPressedSignal : Signal<PhoneBackButtonPressedSignal>{}

    /// <summary>
    /// Fired about once a second by TickerService.
    /// </summary>
    public class UpdateEverySecondSignal : Signal<UpdateEverySecondSignal>{}
}
