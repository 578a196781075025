// Stand-in for Zenject's InjectAttribute (Zenject), written for this project's callers.
using System;

namespace Zenject
{
    /// <summary>
    /// Marks a field, property or method (any access level) that the container fills or calls when
    /// it injects the object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class InjectAttribute : Attribute
    {
    }
}
