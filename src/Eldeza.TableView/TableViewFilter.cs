/*
 * Named filter record keyed by a family instance id; it satisfies IInstanceFilter by exposing
 * FiltersByFamily as a read-only list of family filters.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Collections.Generic;


namespace Eldeza.TableView;


public sealed record TableViewFilter(InstanceId FamilyIdOfFilter,
                                     string Name,
                                     ConstantList<FilterByFamily> FiltersByFamily) : IInstanceFilter
{
    public IReadOnlyList<IFamilyFilter> FamilyFilters => FiltersByFamily.AsReadOnly();
}
