/*
 * Exposes a constant dictionary that holds one family facade creator per facade id.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal interface IConcurrentFamilyFacadeCreatorsProvider
{
    ConstantDictionary<FamilyFacadeId, IFamilyFacadeCreator<IFamilyFacadeBase>> FamilyFacadeCreators { get; }
}
