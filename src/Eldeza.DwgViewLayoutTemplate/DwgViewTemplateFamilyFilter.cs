/*
 * A family-level filter in a DWG view template. It records the facade it targets, a condition,
 * where the family sits in the hierarchy, what to do when that location is absent, and a set of
 * property filters. All values are fixed in the constructor and exposed through get-only
 * properties. It is presented to generic filtering code through IFamilyFilter.
 */
using System;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate;

public sealed class DwgViewTemplateFamilyFilter : IEquatable<DwgViewTemplateFamilyFilter>, IFamilyFilter
{
    public DwgViewTemplateFamilyFilter(DwgViewTemplateFamilyFilterId? id, FamilyFacadeId facadeId,
        FilterByFamilyCondition condition, FamilyLocationInHierarchy familyLocation,
        AbsenceFamilyLocation absenceFamilyLocation,
        ConstantSet<DwgViewTemplatePropertyFilter> propertyFilters)
    {
        // The guards reject a null location, a null facade id and a default, uninitialised
        // property-filter set. The id is not checked and may be null.
        ThrowIf.Argument.IsNull(familyLocation);
        ThrowIf.Argument.IsStructNotInitialized(propertyFilters.IsValid);
        ThrowIf.Argument.IsNull(facadeId);


        Id = id;
        FacadeId = facadeId;
        Condition = condition;
        FamilyLocation = familyLocation;
        AbsenceFamilyLocation = absenceFamilyLocation;
        DwgViewTemplatePropertyFilters = propertyFilters;
    }

    public DwgViewTemplateFamilyFilterId? Id { get; }

    public FamilyFacadeId FacadeId { get; }

    public FilterByFamilyCondition Condition { get; }

    public FamilyLocationInHierarchy FamilyLocation { get; }

    /// <summary>
    /// This is an IPropertyFilter-typed view over the same set, for consumers that only know the
    /// interface.
    /// </summary>
    public IReadOnlyCollection<IPropertyFilter> PropertyFilters => DwgViewTemplatePropertyFilters.AsReadOnly();

    public AbsenceFamilyLocation AbsenceFamilyLocation { get; }

    public ConstantSet<DwgViewTemplatePropertyFilter> DwgViewTemplatePropertyFilters { get; }

    public bool Equals(DwgViewTemplateFamilyFilter? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;

        // The nullable ids use lifted ==, so two null ids match and a null id never matches a set
        // one. Property filters use SetEquals, so {a, b} equals {b, a}.
        return Id == other.Id
               && FacadeId.Equals(other.FacadeId)
               && Condition == other.Condition
               && FamilyLocation.Equals(other.FamilyLocation)
               && AbsenceFamilyLocation == other.AbsenceFamilyLocation
               && DwgViewTemplatePropertyFilters.SetEquals(other.DwgViewTemplatePropertyFilters);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
            return true;

        return obj is DwgViewTemplateFamilyFilter filter && Equals(filter);
    }

    /// <summary>
    /// FamilyLocation and AbsenceFamilyLocation are left out of the hash. Filters that differ only
    /// in those two fields share a hash but are still unequal under Equals.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Id, FacadeId, Condition,
        ConstantSetUtils.GetHashCode(DwgViewTemplatePropertyFilters));
}
