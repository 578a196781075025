// Stand-in for Zenject's ZenjectException (Zenject), written for this project's callers.
using System;

namespace Zenject
{
    /// <summary>
    /// Thrown when the container cannot build or inject what it is asked for.
    /// </summary>
    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message)
        {
        }

        public ZenjectException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
