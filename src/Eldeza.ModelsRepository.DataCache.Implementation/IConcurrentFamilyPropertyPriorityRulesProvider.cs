/*
 * Declares a provider mapping each data value field of a facade to an integer priority.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

internal interface IConcurrentFamilyPropertyPriorityRulesProvider
{
    ConstantDictionary<DataValueFieldId, int> GetPriorityOrder(FamilyFacadeId facadeId);
}
