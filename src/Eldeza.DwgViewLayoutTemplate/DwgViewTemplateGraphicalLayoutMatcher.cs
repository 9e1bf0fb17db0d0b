/*
 * Ties one graphical layout to an ordered list of instance filters. The layout is given by an
 * optional instance id, a name and a layout kind. Equals compares all five stored values, with the
 * filters compared in order, and GetHashCode combines the same five.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate;

public sealed class DwgViewTemplateGraphicalLayoutMatcher : IEquatable<DwgViewTemplateGraphicalLayoutMatcher>
{
    public DwgViewTemplateGraphicalLayoutMatcher(DwgViewTemplateGraphicalLayoutMatcherId? id,
        ProductInstanceId? graphicalLayoutInstanceId, string graphicalLayoutInstanceName, 
        ModelsRepository.BasicData.DwgViewTemplate.GraphicalLayoutKind graphicalLayoutKind,
        ConstantList<DwgViewTemplateInstanceFilter> orderedInstanceFilters)
    {
        // The guards reject a default, uninitialised filter list and a null name. Both ids are
        // unchecked and may be null.
        ThrowIf.Argument.IsStructNotInitialized(orderedInstanceFilters.IsValid);
        ThrowIf.Argument.IsNull(graphicalLayoutInstanceName);
        
        
        Id = id;
        GraphicalLayoutInstanceId = graphicalLayoutInstanceId;
        GraphicalLayoutInstanceName = graphicalLayoutInstanceName;
        GraphicalLayoutKind = graphicalLayoutKind;
        OrderedInstanceFilters = orderedInstanceFilters;
    }

    public DwgViewTemplateGraphicalLayoutMatcherId? Id { get; }
    
    public ProductInstanceId? GraphicalLayoutInstanceId { get; }
    
    public string GraphicalLayoutInstanceName { get; }
    
    public ModelsRepository.BasicData.DwgViewTemplate.GraphicalLayoutKind GraphicalLayoutKind { get; }
    
    /// <summary>
    /// Order matters here. Equality uses SequenceEqual, so the same filters in a different order
    /// make an unequal matcher.
    /// </summary>
    public ConstantList<DwgViewTemplateInstanceFilter> OrderedInstanceFilters { get; }

    public bool Equals(DwgViewTemplateGraphicalLayoutMatcher? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;

        // Nullable Equals treats two missing ids as equal. The name compares ordinally, so "Plan"
        // and "plan" differ.
        return Id.Equals(other.Id) &&
               GraphicalLayoutInstanceId.Equals(other.GraphicalLayoutInstanceId) &&
               GraphicalLayoutInstanceName.Equals(other.GraphicalLayoutInstanceName, StringComparison.Ordinal) &&
               GraphicalLayoutKind == other.GraphicalLayoutKind &&
               OrderedInstanceFilters.SequenceEqual(other.OrderedInstanceFilters);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;

        return obj is DwgViewTemplateGraphicalLayoutMatcher matcher && Equals(matcher);
    }

    public override int GetHashCode()
    {
        // This combines the same five values that Equals compares, with the list hashed by its
        // helper.
        return HashCode.Combine(Id, GraphicalLayoutInstanceId, GraphicalLayoutInstanceName, GraphicalLayoutKind,
            ConstantListUtils.GetHashCode(OrderedInstanceFilters));
    }
}
