using System;

namespace Briletec.Persistence
{
    /// <summary>
    /// Base of every saved service object. The type name is the key in the save game and in the
    /// PlayFab user data, and Json.NET writes and reads the public fields.
    /// </summary>
    [Serializable]
    public class PersistentObject
    {
        /// <summary>
        /// Public objects are uploaded with public permission, so other players can read them.
        /// </summary>
        public bool IsPublic;

        public PersistentObject()
        {
        }
    }
}
