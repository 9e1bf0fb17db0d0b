/*
 * Holds a column cell's mask text together with three ordered reference lists and gives the mask
 * value equality. The constructor rejects uninitialized lists and a null text, so every instance,
 * Empty included, has members that can be compared. Equals and GetHashCode read the same four
 * members.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.TableView;

/// <summary>
/// Value-equal mask of a column's cell: the mask text with the properties, counters and nested
/// family properties its placeholders refer to, each in placeholder order.
/// </summary>
public sealed class TableViewReflectionMask : IEquatable<TableViewReflectionMask>
{
    /// <summary>
    /// Default mask: no text and no references.
    /// </summary>
    public static readonly TableViewReflectionMask Empty = new(string.Empty, ConstantList<FamilyFieldIdInHierarchy>.Empty,
        ConstantList<InstanceId>.Empty, ConstantList<NestedFamilyFieldIdInHierarchy>.Empty);

    public TableViewReflectionMask(string mask,
                                   ConstantList<FamilyFieldIdInHierarchy> propertyIdentifiers,
                                   ConstantList<InstanceId> counterIdentifiers,
                                   ConstantList<NestedFamilyFieldIdInHierarchy> nestedPropertyIdentifiers)
    {
        // A default ConstantList struct is not valid, so each list is checked before it is stored;
        // an empty list passes, as Empty shows.
        ThrowIf.Argument.IsStructNotInitialized(propertyIdentifiers.IsValid, nameof(propertyIdentifiers));
        ThrowIf.Argument.IsStructNotInitialized(counterIdentifiers.IsValid, nameof(counterIdentifiers));
        ThrowIf.Argument.IsStructNotInitialized(nestedPropertyIdentifiers.IsValid, nameof(nestedPropertyIdentifiers));
        // An empty text is allowed and only null is rejected.
        ThrowIf.Argument.IsNull(mask, nameof(mask));

        Mask = mask;
        PropertyIdentifiers = propertyIdentifiers;
        CounterIdentifiers = counterIdentifiers;
        NestedPropertyIdentifiers = nestedPropertyIdentifiers;
    }

    public string Mask { get; }

    public ConstantList<FamilyFieldIdInHierarchy> PropertyIdentifiers { get; }

    public ConstantList<InstanceId> CounterIdentifiers { get; }

    public ConstantList<NestedFamilyFieldIdInHierarchy> NestedPropertyIdentifiers { get; }

    public bool Equals(TableViewReflectionMask? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // The text compares ordinally, so masks that differ only in letter case are unequal. The
        // lists compare element by element in order, so the same references in another order make
        // a different mask.
        return string.Equals(Mask, other.Mask, StringComparison.Ordinal) &&
               PropertyIdentifiers.SequenceEqual(other.PropertyIdentifiers) &&
               CounterIdentifiers.SequenceEqual(other.CounterIdentifiers) &&
               NestedPropertyIdentifiers.SequenceEqual(other.NestedPropertyIdentifiers);
    }

    public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is TableViewReflectionMask mask && Equals(mask);

    /// <summary>
    /// Combines the same four members that Equals compares.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Mask, ConstantListUtils.GetHashCode(PropertyIdentifiers),
        ConstantListUtils.GetHashCode(CounterIdentifiers), ConstantListUtils.GetHashCode(NestedPropertyIdentifiers));
}
