/*
 * Holds the save games shared between services: two initial copies and the one currently active.
 */
namespace Briletec
{
    public class SaveGameModel
    {
        public BriletecSaveGame InitialLocalSaveGame;
        public BriletecSaveGame InitialRemoteLocalSaveGame;
        public BriletecSaveGame ActiveSaveGame;

        public SaveGameModel()
        {

        }

    }
}
