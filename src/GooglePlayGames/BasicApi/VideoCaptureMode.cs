namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Defines the different recording formats.
    /// </summary>
    public enum VideoCaptureMode
    {
        // Default state - this is set until properly determined, and afterwards
        // should never be in this state. It is undefined what happens if it is
        // set to this value and used.
        Unknown = -1,

        // Records to a file that can be shared with the FileShare APIs - this file
        // can be shared to other apps after capture to deliver to areas like
        // Google Drive, Facebook, Twitter, etc.
        File = 0,

        // Records to a stream that is not available for copying to another application.
        // Data transfer is limited to the YouTube upload API.
        Stream = 1,
    }
}
