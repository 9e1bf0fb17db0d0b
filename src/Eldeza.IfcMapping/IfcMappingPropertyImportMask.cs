/*
 * Pairs a mask string with an ordered list of import dependencies as an immutable value. Equality
 * compares the mask ordinally and the dependencies element by element in order. The hash combines
 * the same two values.
 */
using System;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping;

public sealed class IfcMappingPropertyImportMask : IEquatable<IfcMappingPropertyImportMask>, IIfcMappingPropertyImportMask
{
    public IfcMappingPropertyImportMask(string mask, ConstantList<IfcMappingImportMaskDependency> dependencies)
    {
        // A default dependency list or a null mask throws; an empty mask string is allowed.
        Guard.ThrowIf.Argument.IsStructNotInitialized(dependencies.IsValid, nameof(dependencies));
        Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));
        Mask         = mask;
        Dependencies = dependencies;
    }

    public string Mask { get; }

    public ConstantList<IfcMappingImportMaskDependency> Dependencies { get; }

    public bool Equals(IfcMappingPropertyImportMask? other)
    {
        if (other is null)                                                return false;
        if (ReferenceEquals(this, other))                                 return true;
        // Dependencies are checked only once the masks match, and in order, so the same items in a
        // different order are unequal.
        if (string.Equals(Mask, other.Mask, StringComparison.Ordinal)) return Dependencies.SequenceEqual(other.Dependencies);
        return false;
    }

    public override bool Equals(object? obj)
    {
        return ReferenceEquals(this, obj) || (obj is IfcMappingPropertyImportMask other && Equals(other));
    }

    public override int GetHashCode()
    {
        // Uses an ordinal mask hash to agree with the ordinal comparison in Equals.
        return HashCode.Combine(Mask.GetHashCode(StringComparison.Ordinal), ConstantListUtils.GetHashCode(Dependencies));
    }
}
