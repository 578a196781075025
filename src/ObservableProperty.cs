/*
 * Wraps a value and raises Updated with the new value whenever Value is assigned.
 */
using System;

namespace Briletec
{
public class ObservableProperty<T>
{
    public ObservableProperty(T value = default(T))
    {
        _value = value;
    }

    public event Action<T> Updated;

    public T Value
    {
        get { return _value; }

        set
        {
            _value = value;

            // Raised on every assignment, even when the new value equals the old one.
            Updated.NullSafeInvoke(_value);
        }
    }

    private T _value;
}
}
