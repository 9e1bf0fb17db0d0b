/*
 * Keeps a lock-guarded list of distinct listeners, where each add or remove stores a new immutable
 * array instead of changing the old one. GetListeners and NoListeners read without the lock and
 * see whichever array was stored last; later changes never alter an array already returned.
 */
using System.Collections.Immutable;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common;

namespace Eldeza.CadPlatform.Implementation.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentReactorListenerHolder<TListener> : IConcurrentReactorListenerHolder<TListener>
{
    private readonly object _syncRoot = new();
    private ImmutableArray<TListener> _listeners = ImmutableArray<TListener>.Empty;

    public void AddListener(TListener listener)
    {
        Guard.ThrowIf.Argument.IsNull(listener);

        lock (_syncRoot)
        {
            // Duplicates are found with the element type's default equality, and adding one throws
            // rather than storing it twice.
            if (_listeners.Contains(listener))
                throw new ArgumentException($"Listener {listener} already added.");

            _listeners = _listeners.Add(listener);
        }
    }

    public void RemoveListener(TListener listener)
    {
        Guard.ThrowIf.Argument.IsNull(listener);

        lock (_syncRoot)
        {
            var index = _listeners.IndexOf(listener);
            if (index < 0)
                throw new ArgumentException($"Listener {listener} not found.");

            _listeners = _listeners.Remove(listener);
        }
    }

    public ImmutableArray<TListener> GetListeners() => _listeners;

    public bool NoListeners() => _listeners.IsEmpty;
}
