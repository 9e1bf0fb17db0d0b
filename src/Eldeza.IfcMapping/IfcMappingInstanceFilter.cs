/*
 * Named instance filter built from an ordered list of family filters, exposed both as the concrete
 * list and, for IInstanceFilter, as IFamilyFilter items. It compares by id, by ordinal name and by
 * filter order, and it can be placed in the filter lists of class translation rules because it
 * implements IIfcMappingInstanceFilter.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping;

public sealed partial class IfcMappingInstanceFilter : IEquatable<IfcMappingInstanceFilter>, IIfcMappingInstanceFilter, IInstanceFilter
{
  /// <summary>
  /// Order matters here: the same filters in another order make an unequal filter, generally with a
  /// different hash.
  /// </summary>
  private readonly ConstantList<IfcMappingFamilyFilter> _orderedFamilyFilters;

  public IfcMappingInstanceFilter([AllowNull] IfcMappingInstanceFilterId? id, string name,
                                  ConstantList<IfcMappingFamilyFilter> familyFilters)
  {
    Guard.ThrowIf.Argument.IsNull(name);
    // Id may be null; name must not be, and the list must be an initialized struct.
    Guard.ThrowIf.Argument.IsStructNotInitialized(familyFilters.IsValid, nameof(familyFilters));

    Id = id;
    Name = name;
    _orderedFamilyFilters = familyFilters;
  }

  public IfcMappingInstanceFilterId? Id { get; }

  public string Name { get; }

  public ConstantList<IfcMappingFamilyFilter> OrderedFamilyFilters => _orderedFamilyFilters;

  /// <summary>
  /// Read-only view over the same list, typed for the interface.
  /// </summary>
  public IReadOnlyList<IFamilyFilter> FamilyFilters => _orderedFamilyFilters.AsReadOnly();


  /// <summary>
  /// Name is compared ordinally, the family filters in order.
  /// </summary>
  public bool Equals(IfcMappingInstanceFilter? other) =>
    other is not null && Id == other.Id && string.Equals(Name, other.Name, StringComparison.Ordinal) &&
    _orderedFamilyFilters.SequenceEqual(other._orderedFamilyFilters);


  public override bool Equals(object? obj) =>
    ReferenceEquals(this, obj) || (obj is IfcMappingInstanceFilter x && Equals(x));


  public override int GetHashCode() =>
    HashCode.Combine(Id, Name.GetHashCode(StringComparison.Ordinal), ConstantListUtils.GetHashCode(_orderedFamilyFilters));
}


public readonly record struct IfcMappingInstanceFilterId(FamilyId Id);
