/*
 * Wraps an async or sync disposable so both can be released through one ValueTask-returning
 * DisposeAsync. The constructor records which interface to call, and equality depends only on the
 * identity of the wrapped instance.
 */
using Prisarix.Common;

namespace Eldeza.Container.Implementation;

internal readonly struct AsyncDisposableItem : IEquatable<AsyncDisposableItem>
{
    private readonly object _value;
    private readonly DisposeType _disposeType;

    public AsyncDisposableItem(IAsyncDisposable value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        _value = value;
        _disposeType = DisposeType.Async;
    }

    public AsyncDisposableItem(IDisposable value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        _value = value;
        _disposeType = DisposeType.Sync;
    }

    public ValueTask DisposeAsync()
    {
        return _disposeType switch
        {
            DisposeType.Async => ((IAsyncDisposable) _value).DisposeAsync(),
            DisposeType.Sync => DisposeSync(),
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    private ValueTask DisposeSync()
    {
        ((IDisposable) _value).Dispose();
        return ValueTask.CompletedTask;
    }

    public bool Equals(AsyncDisposableItem other)
    {
        // Both operands are typed object, so this is reference equality; two items are equal only
        // when they wrap the same instance.
        return _value == other._value;
    }

    public override bool Equals(object obj)
    {
        return obj is AsyncDisposableItem value && Equals(value);
    }

    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }
}
