/*
 * An instance filter is an ordered list of family filters.
 */
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering
{
    public interface IInstanceFilter
    {
        IReadOnlyList<IFamilyFilter> FamilyFilters { get; }
    }
}
