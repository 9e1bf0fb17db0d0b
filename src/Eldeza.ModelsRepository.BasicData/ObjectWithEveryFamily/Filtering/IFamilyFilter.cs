/*
 * Describes one family condition of an instance filter: the facade it tests, how absence and
 * hierarchy position are treated, and per-property checks.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering
{
    public interface IFamilyFilter
    {
        FamilyFacadeId FacadeId { get; }
        FilterByFamilyCondition Condition { get; }
        AbsenceFamilyLocation AbsenceFamilyLocation { get; }
        FamilyLocationInHierarchy FamilyLocation { get; }
        IReadOnlyCollection<IPropertyFilter> PropertyFilters { get; }
    }
}
