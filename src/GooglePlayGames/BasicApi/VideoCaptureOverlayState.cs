namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Defines the currently known state of the overlay system.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        // Default state - this is set until we get some state back from the
        // callback mechanism. It is undefined what happens if it is
        // set to this value and used.
        Unknown = -1,

        // The capture overlay is shown.
        Shown = 1,

        // The capture overlay has started capturing.
        Started = 2,

        // The capture overlay has stopped capturing.
        Stopped = 3,

        // The capture overlay has been dismissed.
        Dismissed = 4
    }
}
