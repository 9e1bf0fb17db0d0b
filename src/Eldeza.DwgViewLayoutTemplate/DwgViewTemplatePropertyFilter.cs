/*
 * A property filter made of a data field, a format string, an ordered list of conditions and an
 * optional instance filter applied to the referenced object. Through that optional filter,
 * property, instance and family filters can nest inside each other. The filter serves as its own
 * expression. Its hash is computed once in the constructor, which works because every value is
 * fixed there.
 */
using Eldeza.Core.Container;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate;

/// <summary>
/// The attribute names the Empty field below as this type's empty instance.
/// </summary>
[ProvidesEmptyViaField(nameof(Empty))]
public sealed class DwgViewTemplatePropertyFilter : IEquatable<DwgViewTemplatePropertyFilter>,
    IFilterExpression<PropertyFilterCondition>, IPropertyFilter
{
    /// <summary>
    /// The cached hash covers the id, field, format string and conditions, but not the nested
    /// referenced-object filter.
    /// </summary>
    private readonly int _hash;
    
    public DwgViewTemplatePropertyFilter(DwgViewTemplatePropertyFilterId? id, DataValueFieldId fieldId, 
        string formatString, ConstantList<PropertyFilterCondition> conditions, 
        Optional<DwgViewTemplateInstanceFilter> filterByReferencedObject)
    {
        ThrowIf.Argument.IsNull(fieldId);
        ThrowIf.Argument.IsNull(formatString);
        ThrowIf.Argument.IsStructNotInitialized(conditions.IsValid);
        
        
        
        FormatString = formatString;
        Conditions = conditions;
        FilterByReferencedObject = filterByReferencedObject;
        FieldId = fieldId;
        Id = id;
        _hash = GetHashCode(id, fieldId, formatString, conditions);
    }

    private static int GetHashCode(DwgViewTemplatePropertyFilterId? id, DataValueFieldId propertyId, string expression, 
        ConstantList<PropertyFilterCondition> conditions)
    {
        return HashCode.Combine(id, propertyId, expression, ConstantListUtils.GetHashCode(conditions));
    }

    public DwgViewTemplatePropertyFilterId? Id { get; }

    public DataValueFieldId FieldId { get; }
    
    public string FormatString { get; }
    
    public ConstantList<PropertyFilterCondition> Conditions { get; }
    
    public Optional<DwgViewTemplateInstanceFilter> FilterByReferencedObject { get; }
    
    public bool Equals(DwgViewTemplatePropertyFilter? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;

        // Conditions compare in order, so the same conditions reordered give an unequal filter.
        // The format string compares ordinally.
        return Id == other.Id
               && FieldId.Equals(other.FieldId)
               && FormatString.Equals(other.FormatString, StringComparison.Ordinal)
               && FilterByReferencedObject.Equals(other.FilterByReferencedObject)
               && Conditions.SequenceEqual(other.Conditions);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
            return true;
        
        return obj is DwgViewTemplatePropertyFilter filter && Equals(filter);
    }

    public override int GetHashCode() => _hash;

    /// <summary>
    /// A shared empty instance with a null id, the empty field id, an empty format string, no
    /// conditions and no nested filter.
    /// </summary>
    public static readonly DwgViewTemplatePropertyFilter Empty = new (default, DataValueFieldId.Empty, 
        string.Empty, ConstantList<PropertyFilterCondition>.Empty, Optional<DwgViewTemplateInstanceFilter>.None);

    /// <summary>
    /// The nested filter is rewrapped because an Optional of the concrete filter type is a
    /// different type from an Optional of IInstanceFilter.
    /// </summary>
    public Optional<IInstanceFilter> InstanceFilterByReferencedObject => FilterByReferencedObject
        .HasValue
            ? new Optional<IInstanceFilter>(FilterByReferencedObject.Value)
            : Optional<IInstanceFilter>.None;


    /// <summary>
    /// The filter is its own expression, since it implements IFilterExpression directly.
    /// </summary>
    public IFilterExpression GetExpression() => this;
}
