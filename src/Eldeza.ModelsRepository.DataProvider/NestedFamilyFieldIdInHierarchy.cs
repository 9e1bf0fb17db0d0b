using System;
using System.Collections;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Represents the identifier of the nested families from the general hierarchy.
/// </summary>
public sealed class NestedFamilyFieldIdInHierarchy : IEquatable<NestedFamilyFieldIdInHierarchy>, IEnumerable<FamilyFieldIdInHierarchy>
{
    /// <summary>
    /// Represents empty family field instance
    /// </summary>
    public static readonly NestedFamilyFieldIdInHierarchy Empty = new NestedFamilyFieldIdInHierarchy(ConstantList<FamilyFieldIdInHierarchy>.Empty);

    /// <summary>
    /// Computed on the first GetHashCode call and reused afterwards; relies on IdentifiersHierarchy
    /// not changing after construction.
    /// </summary>
    private int? _hashCode;

    /// <value>
    /// Contains sequence of field identifiers from general hierarchy.
    /// </value>   
    public ConstantList<FamilyFieldIdInHierarchy> IdentifiersHierarchy { get; }

    /// <exception cref = "ArgumentNullException">Thrown when <paramref name = "singleIdInHierarchy" /> is null.</exception>
    public NestedFamilyFieldIdInHierarchy(FamilyFieldIdInHierarchy singleIdInHierarchy)
    {
        Guard.ThrowIf.Argument.IsNull(singleIdInHierarchy);
        IdentifiersHierarchy = ConstantList.Create(singleIdInHierarchy);
    }

    /// <exception cref = "ArgumentException">Thrown when <paramref name = "identifiersHierarchy"/> is not initialized</exception>        
    public NestedFamilyFieldIdInHierarchy(ConstantList<FamilyFieldIdInHierarchy> identifiersHierarchy)
    {
        // Rejects an uninitialized default(ConstantList); an empty list is accepted, as Empty
        // shows.
        Guard.ThrowIf.Argument.IsStructNotInitialized(identifiersHierarchy.IsValid);
        IdentifiersHierarchy = identifiersHierarchy;
    }

    /// <summary>
    /// Equality comparer.
    /// </summary>            
    public bool Equals(NestedFamilyFieldIdInHierarchy other)
    {
        // Order-sensitive: the same identifiers in a different order are not equal.
        return other != null && IdentifiersHierarchy.SequenceEqual(other.IdentifiersHierarchy);
    }

    /// <summary>
    /// Returns enumerator.
    /// </summary>
    public IEnumerator<FamilyFieldIdInHierarchy> GetEnumerator() => IdentifiersHierarchy.GetEnumerator();

    ///<summary>
    ///Equality comparer.
    ///</summary>
    public override bool Equals(object obj)
    {
        return ReferenceEquals(this, obj)
                || obj is NestedFamilyFieldIdInHierarchy field
                && Equals(field);
    }

    /// <summary>
    /// Returns hash code.
    /// </summary>     
    public override int GetHashCode()
    {
        if (_hashCode == null)
        {
            _hashCode = CalculateHashCode();
        }

        return _hashCode.Value;
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    private int CalculateHashCode()
    {
        // Seeded with 0 and combined in order, matching the order-sensitive Equals; an empty
        // hierarchy hashes to 0.
        var hashCode = 0;

        foreach (FamilyFieldIdInHierarchy singleFamilyId in IdentifiersHierarchy)
        {
            hashCode = HashCode.Combine(hashCode, singleFamilyId);
        }

        return hashCode;
    }
}
