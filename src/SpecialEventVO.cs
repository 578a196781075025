/*
 * Plain data holder with one SpecialEventType field, which the empty constructor leaves at its
 * default value.
 */
using UnityEngine;

namespace Briletec
{
    public class SpecialEventVO
    {
        public SpecialEventType EventId;

        public SpecialEventVO()
        {
        }
    }
}
