/*
 * Resolves the model object behind a predefined family, with one instance per merge session scope.
 * GetData asks the transient family service whether the id names a transient family. If it does,
 * GetData reads configuration data through the read access's DataAccess; otherwise it reads
 * product data through its RepositoryAccess. Both branches look up by the id's ModelId, not by the
 * family's object id itself.
 */
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Guard;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Configuration;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined;

[InstancePerMatchingLifetimeScopeAttribute(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentPredefinedFamilyModelDataProvider :
    IConcurrentPredefinedFamilyModelDataProvider
{
    private readonly IConcurrentProductDataProvider _productDataProvider;
    private readonly IConcurrentConfigurationDataProvider _configurationDataProvider;
    private readonly IConcurrentTransientFamilyIdentificationService _transientFamilyIdentificationService;

    public ConcurrentPredefinedFamilyModelDataProvider(IConcurrentProductDataProvider productDataProvider, IConcurrentConfigurationDataProvider configurationDataProvider, IConcurrentTransientFamilyIdentificationService transientFamilyIdentificationService)
    {
        Guard.ThrowIf.Argument.IsNull(transientFamilyIdentificationService);
        Guard.ThrowIf.Argument.IsNull(configurationDataProvider);
        Guard.ThrowIf.Argument.IsNull(productDataProvider);

        _productDataProvider = productDataProvider;
        _configurationDataProvider = configurationDataProvider;
        _transientFamilyIdentificationService = transientFamilyIdentificationService;
    }

    public IRepositoryRootObjectData GetData(RepositoryObjectId familyId, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(familyId);

        // The RepositoryObjectId is wrapped in a FamilyId only for this check. A family the
        // service reports as transient takes the configuration path, and every other family falls
        // through to the product path below.
        if (_transientFamilyIdentificationService.IsTransientFamily(new FamilyId(familyId)))
        {
            return _configurationDataProvider.GetData(familyId.ModelId, readAccess.DataAccess);
        }

        return _productDataProvider.GetData(familyId.ModelId, readAccess.RepositoryAccess);
    }
}
