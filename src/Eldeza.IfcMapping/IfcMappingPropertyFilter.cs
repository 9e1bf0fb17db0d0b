/*
 * Describes a filter on one property value. It holds an optional id, a field id, an optional
 * filter on the referenced object, a format string and an ordered list of conditions. The object
 * serves as its own filter expression. Its hash is computed once in the constructor from the same
 * values that Equals compares. The shared Empty instance has no id, an empty field id, no instance
 * filter, an empty format string and no conditions.
 */
using System;
using System.Linq;
using Eldeza.Core.Container;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping;

[ProvidesEmptyViaField(nameof(Empty))]
public sealed class IfcMappingPropertyFilter : IEquatable<IfcMappingPropertyFilter>, IFilterExpression<PropertyFilterCondition>, IPropertyFilter
{
    /// <summary>
    /// Cached in the constructor; every property it reads is get-only and assigned only there.
    /// </summary>
    private readonly int _hash;

    /// <summary>
    /// The first argument, default, makes Empty's nullable Id null.
    /// </summary>
    public static readonly IfcMappingPropertyFilter Empty = new(
        default,
        DataValueFieldId.Empty,
        Optional<IfcMappingInstanceFilter>.None,
        string.Empty,
        ConstantList<PropertyFilterCondition>.Empty
    );

    public IfcMappingPropertyFilter(
        IfcMappingPropertyFilterId? id,
        DataValueFieldId fieldId,
        Optional<IfcMappingInstanceFilter> instanceFilterByReferencedObject,
        string formatString,
        ConstantList<PropertyFilterCondition> conditions)
    {
        // A default conditions struct and a null format string are rejected; empty values of both
        // are accepted.
        Guard.ThrowIf.Argument.IsStructNotInitialized(conditions.IsValid, nameof(conditions));
        Guard.ThrowIf.Argument.IsNull(formatString, nameof(formatString));
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

        Id                       = id;
        FieldId                  = fieldId;
        FilterByReferencedObject = instanceFilterByReferencedObject;
        FormatString             = formatString;
        Conditions               = conditions;

        // Hashes the interface-typed view of the instance filter, which is the same view Equals
        // compares.
        _hash = HashCode.Combine(Id, FieldId, InstanceFilterByReferencedObject, FormatString, ConstantListUtils.GetHashCode(Conditions));
    }

    public IfcMappingPropertyFilterId? Id { get; }

    public DataValueFieldId FieldId { get; }

    public Optional<IfcMappingInstanceFilter> FilterByReferencedObject { get; }

    /// <summary>
    /// Returns None when no filter is stored; otherwise it exposes the stored filter as the
    /// interface-typed optional.
    /// </summary>
    public Optional<IInstanceFilter> InstanceFilterByReferencedObject =>
        FilterByReferencedObject.HasValue ? FilterByReferencedObject.Value : Optional<IInstanceFilter>.None;

    public string FormatString { get; }

    public ConstantList<PropertyFilterCondition> Conditions { get; }

    /// <summary>
    /// The class implements the filter-expression interface itself, so it returns itself and no
    /// separate object is built.
    /// </summary>
    public IFilterExpression GetExpression()
    {
        return this;
    }

    public bool Equals(IfcMappingPropertyFilter? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Nullable.Equals treats two null ids as equal and a null id against a set one as unequal.
        // The conditions must match in the same order.
        return Nullable.Equals(Id, other.Id)
               && FieldId.Equals(other.FieldId)
               && InstanceFilterByReferencedObject.Equals(other.InstanceFilterByReferencedObject)
               && string.Equals(FormatString, other.FormatString, StringComparison.Ordinal)
               && Conditions.SequenceEqual(other.Conditions);
    }

    public override bool Equals(object? obj)
    {
        return ReferenceEquals(this, obj) || (obj is IfcMappingPropertyFilter other && Equals(other));
    }

    public override int GetHashCode()
    {
        return _hash;
    }
}

/// <summary>
/// Wraps a FamilyId so that filter ids have their own type, with value equality from the record
/// struct.
/// </summary>
public readonly record struct IfcMappingPropertyFilterId(FamilyId Id);
