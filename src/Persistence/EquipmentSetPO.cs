/*
 * Saved state of one equipment set: only its unlock flag.
 */
using System;

namespace Briletec.Persistence
{
    [Serializable]
    public class EquipmentSetPO
    {
        public bool IsUnlocked;
    }
}
