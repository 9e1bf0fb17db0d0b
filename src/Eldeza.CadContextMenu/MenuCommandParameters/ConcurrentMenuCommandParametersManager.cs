/*
 * Holds at most one pending parameter object per runtime type in a concurrent dictionary. Push
 * stores the object under its exact runtime type and replaces any earlier one of that type. TryPop
 * removes and returns it only when asked for that same type, so each pushed object can be popped
 * once.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Guard;

namespace Eldeza.CadContextMenu.MenuCommandParameters;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentMenuCommandParametersManager : IConcurrentMenuCommandParametersManager
{
    private readonly ConcurrentDictionary<Type, IMenuCommandParameters> _parametersMap = new();

    public void PushParameters(IMenuCommandParameters parameters)
    {
        ThrowIf.Argument.IsNull(parameters, nameof(parameters));
        
        var type = parameters.GetType();
        // The indexer overwrites, so pushing two objects of the same type keeps only the second.
        _parametersMap[type] = parameters;
    }

    public bool TryPopParameters<T>([MaybeNullWhen(false)] out T parameters) where T : class, IMenuCommandParameters
    {
        // Lookup uses the exact typeof(T). If a Derived object was pushed, TryPopParameters<Base>
        // returns false and the object stays stored.
        var result = _parametersMap.TryRemove(typeof(T), out var itemOut);
        // The cast holds because the entry was stored under its own runtime type, which equals T
        // here.
        parameters = result ? (T)itemOut! : default;
        return result;
    }
}
