/*
 * Filter over families that selects by facade id, a condition, the family's place in the hierarchy
 * and how absence is handled, plus a set of property filters. It implements IFamilyFilter and
 * exposes its property filters through that interface as IPropertyFilter items. It compares by
 * value, so it can sit inside the ordered family filter lists of IfcMappingInstanceFilter.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;



namespace Eldeza.IfcMapping;

public sealed partial class IfcMappingFamilyFilter : IEquatable<IfcMappingFamilyFilter>, IFamilyFilter
{
  /// <summary>
  /// A set, so order carries no meaning and equality uses SetEquals.
  /// </summary>
  private readonly ConstantSet<IfcMappingPropertyFilter> _propertyFilters;

  public IfcMappingFamilyFilter([AllowNull] IfcMappingFamilyFilterId? id, FamilyFacadeId facadeId,
                                FilterByFamilyCondition condition,
                                AbsenceFamilyLocation absenceFamilyLocation,
                                FamilyLocationInHierarchy familyLocation,
                                ConstantSet<IfcMappingPropertyFilter> propertyFilters)
  {
    // Id may be null, as AllowNull marks; facadeId and familyLocation are checked for null, and
    // the set must be an initialized struct.
    Guard.ThrowIf.Argument.IsStructNotInitialized(propertyFilters.IsValid, nameof(propertyFilters));
    Guard.ThrowIf.Argument.IsNull(familyLocation);
    Guard.ThrowIf.Argument.IsNull(facadeId);

    Id = id;
    FacadeId = facadeId;
    Condition = condition;
    AbsenceFamilyLocation = absenceFamilyLocation;
    FamilyLocation = familyLocation;
    _propertyFilters = propertyFilters;
  }

  public IfcMappingFamilyFilterId? Id { get; }

  public FamilyFacadeId FacadeId { get; }

  public FilterByFamilyCondition Condition { get; }

  public AbsenceFamilyLocation AbsenceFamilyLocation { get; }

  public FamilyLocationInHierarchy FamilyLocation { get; }

  public ConstantSet<IfcMappingPropertyFilter> IfcMappingPropertyFilters => _propertyFilters;

  /// <summary>
  /// The same set, viewed as the read-only collection that IFamilyFilter consumers read.
  /// </summary>
  public IReadOnlyCollection<IPropertyFilter> PropertyFilters => _propertyFilters.AsReadOnly();


  /// <summary>
  /// Property filters compare as sets, with order ignored.
  /// </summary>
  public bool Equals(IfcMappingFamilyFilter? other) =>
    other is not null && Id == other.Id && FacadeId.Equals(other.FacadeId) && Condition == other.Condition &&
    AbsenceFamilyLocation == other.AbsenceFamilyLocation && FamilyLocation.Equals(other.FamilyLocation) &&
    _propertyFilters.SetEquals(other._propertyFilters);


  public override bool Equals(object? obj) =>
    ReferenceEquals(this, obj) || (obj is IfcMappingFamilyFilter x && Equals(x));


  /// <summary>
  /// Enums are cast to int for hashing. To stay consistent with SetEquals, the set's hash must not
  /// depend on order: {a, b} and {b, a} compare equal, so they must hash alike.
  /// </summary>
  public override int GetHashCode() =>
    HashCode.Combine(Id, FacadeId, (int)Condition, (int)AbsenceFamilyLocation, FamilyLocation, ConstantSetUtils.GetHashCode(_propertyFilters));
}


public readonly record struct IfcMappingFamilyFilterId(FamilyId Id);
