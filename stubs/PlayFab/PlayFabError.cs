// Stand-in for the PlayFab SDK's PlayFabError (PlayFab), written for this project's callers.
namespace PlayFab
{
    /// <summary>
    /// What an error callback receives: the code the game switches on and a readable message.
    /// </summary>
    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;

        public PlayFabError()
        {
        }

        public PlayFabError(PlayFabErrorCode error, string errorMessage)
        {
            Error = error;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// The game logs errors by string concatenation, so the text carries code and message.
        /// </summary>
        public override string ToString()
        {
            return Error + ": " + ErrorMessage;
        }
    }
}
