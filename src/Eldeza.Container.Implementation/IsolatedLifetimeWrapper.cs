/*
 * Pairs a resolved value with the nested lifetime it came from; disposing the wrapper disposes
 * that lifetime rather than the value itself, and a null value is rejected.
 */
using Prisarix.Scaffolding;

namespace Eldeza.Container.Implementation;

internal sealed class IsolatedLifetimeWrapper<TValue>
    : IIsolatedLifetimeWrapper<TValue>
{
    internal IsolatedLifetimeWrapper(TValue value, INestedLifetime lifetime)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(lifetime);

        _lifetime = lifetime;
        Value = value;
    }

    public TValue Value { get; }

    public void Dispose()
    {
        _lifetime.Dispose();
    }

    private readonly INestedLifetime _lifetime;
}
