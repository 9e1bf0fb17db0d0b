/*
 * Immutable family-level filter for a table view, holding per-property filters, a condition and
 * family location data, and exposed to filtering code through the IFamilyFilter interface.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView;

public sealed record FilterByFamily(InstanceId FamilyIdOfFamilyFilter,
                                    FamilyFacadeId FacadeId,
                                    ConstantList<FilterByProperty> FiltersByProperty,
                                    FilterByFamilyCondition Condition,
                                    FamilyLocationInHierarchy FamilyLocation,
                                    AbsenceFamilyLocation AbsenceFamilyLocation) :
    IFamilyFilter
{
    /// <summary>
    /// Exposes the constant FilterByProperty list as read-only IPropertyFilter items for
    /// IFamilyFilter consumers.
    /// </summary>
    public IReadOnlyCollection<IPropertyFilter> PropertyFilters => FiltersByProperty.AsReadOnly();
}
