/*
 * States a fishing ground can be in, where LOCKED is 0 and the default.
 */
namespace Briletec
{
    public enum FishgroundStateEnum
    {
        LOCKED,
        FREE,
        FISHING,
        COLLECT_REWARD,
        RECOVERING
    }
}
