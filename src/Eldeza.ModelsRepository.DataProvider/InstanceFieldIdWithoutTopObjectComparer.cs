using System;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Compares instance field ids by the field and by the instance path below the top object, so ids
/// that differ only in their top object are equal.
/// </summary>
public sealed class InstanceFieldIdWithoutTopObjectComparer : IEqualityComparer<InstanceFieldId>
{
    public bool Equals(InstanceFieldId x, InstanceFieldId y)
    {
        var (left, right) = (x.FamilyId.AsUntyped(), y.FamilyId.AsUntyped());
        if (!x.DataFieldId.Equals(y.DataFieldId) || left.ContextId.IsEmpty() != right.ContextId.IsEmpty())
            return false;

        // An instance with no context is the top object itself: nothing is left below it.
        return left.ContextId.IsEmpty() ||
               left.DataObjectId.Equals(right.DataObjectId) &&
               left.ContextId.RootPathId.Skip(1) == right.ContextId.RootPathId.Skip(1);
    }

    public int GetHashCode(InstanceFieldId obj)
    {
        var instance = obj.FamilyId.AsUntyped();
        return instance.ContextId.IsEmpty()
            ? obj.DataFieldId.GetHashCode()
            : HashCode.Combine(obj.DataFieldId, instance.DataObjectId, instance.ContextId.RootPathId.Skip(1));
    }
}
