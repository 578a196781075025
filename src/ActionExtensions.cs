using System;

namespace Briletec
{
    /// <summary>
    /// Invokes an action or event only when something is attached, so callers need no null check.
    /// </summary>
    public static class ActionExtensions
    {
        public static void NullSafeInvoke(this Action action)
        {
            if (action != null)
                action();
        }

        public static void NullSafeInvoke<T>(this Action<T> action, T value)
        {
            if (action != null)
                action(value);
        }
    }
}
