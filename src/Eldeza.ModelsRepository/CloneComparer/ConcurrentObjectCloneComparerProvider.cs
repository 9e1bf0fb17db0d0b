/*
 * Builds, once per application lifetime scope, a lookup from object type to clone comparer out of
 * every comparer the container supplies, and answers TryGetComparer from it; a type with no
 * registered comparer just yields false.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.CloneComparer;

/// <summary>
/// Hands out the registered clone comparers by the read interface of the objects they compare.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentObjectCloneComparerProvider : IConcurrentObjectCloneComparerProvider
{
    private readonly ConstantDictionary<Type, IConcurrentObjectCloneComparer> _comparers;

    public ConcurrentObjectCloneComparerProvider(IReadOnlyList<IConcurrentObjectCloneComparer> comparers)
    {
        Guard.ThrowIf.Argument.IsNull(comparers);
        // Each comparer is keyed by its ObjectType, the TObject of ConcurrentObjectCloneComparer,
        // so a query must pass that same read interface.
        _comparers = comparers.ToConstantDictionary(comparer => comparer.ObjectType);
    }

    public bool TryGetComparer(Type objectType, [MaybeNullWhen(false)] out IConcurrentObjectCloneComparer comparer)
    {
        Guard.ThrowIf.Argument.IsNull(objectType);
        return _comparers.TryGetValue(objectType, out comparer);
    }
}
