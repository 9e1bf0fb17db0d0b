/*
 * Declares the asynchronous lookup of how to reimport instances that were already imported from an
 * external repository.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Cloning.Data;
using Eldeza.Functional;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadCommands.Common;

public interface IReimportStrategyMapProvider
{
    CadTask<Fallible<Optional<ReimportStrategyMap>>> ProvideAsync(
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
        ConstantList<InstanceId> importedIds);
}
