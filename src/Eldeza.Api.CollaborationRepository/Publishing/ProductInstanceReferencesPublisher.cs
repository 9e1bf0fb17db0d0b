/*
 * Sets the system and level references on the repository instance of every product instance in the
 * exchange model. Publish walks all products of the model structure, so publishedInstances must
 * hold every one of their instances, and publishedProducts must hold every product used as a
 * system. Each reference is compared with the value already on the repository instance and written
 * only when it differs. An empty id is written when the exchange instance has no reference.
 */
using System.Linq.Expressions;
namespace Eldeza.Api.CollaborationRepository.Publishing;

using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Serialization;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;

internal sealed class ProductInstanceReferencesPublisher : IProductInstanceReferencesPublisher
{
    private readonly IInstanceIdSerializer _instanceIdSerializer;

    public ProductInstanceReferencesPublisher(IInstanceIdSerializer instanceIdSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(instanceIdSerializer);

        _instanceIdSerializer = instanceIdSerializer;
    }

    [SideEffects(SideEffects.DebugCodeExecution)]
    public void Publish(ExchangeModelStructure modelStructure, ReadOnlyDictionary<IReadOnlyExchangeProductInstance, IProductInstance> publishedInstances, ReadOnlyDictionary<IReadOnlyExchangeProduct, IProduct> publishedProducts)
    {
        Guard.ThrowIf.Argument.IsNull(modelStructure);
        Guard.ThrowIf.Argument.IsStructNotInitialized(publishedInstances.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(publishedProducts.IsValid);

        foreach (var product in modelStructure.Products)
        {
            foreach (var productInstance in product.ProductInstances)
            {
                var repositoryInstance = PublishedObjects.Get(publishedInstances, productInstance);

                AttachToSystem(productInstance, repositoryInstance, publishedProducts);
                AttachToLevel(productInstance, repositoryInstance);
            }
        }
    }

    [SideEffects(SideEffects.ReferentialTransparency)]
    private static void AttachToSystem(IReadOnlyExchangeProductInstance productInstance, IProductInstance repositoryInstance, ReadOnlyDictionary<IReadOnlyExchangeProduct, IProduct> publishedProducts)
    {
        // Write the system reference only if it differs from the value set on the repository instance.
        var currentSystemFamily = repositoryInstance.GetOrAttachTransientFamily<ICurrentSystemSelection>();
        var currentSystemId = currentSystemFamily.Facade().SystemId;

        // Without a system the target is the empty id. For example, if the repository copy points
        // to a system but the exchange instance has none, the system is cleared.
        var systemId = RepositoryObjectId.Empty;

        if (productInstance.System is not null)
        {
            // The system is itself an exchange product, so its repository id comes from the
            // published products map.
            systemId = PublishedObjects.Get(publishedProducts, productInstance.System).Id.RepositoryObjectId;
        }

        if (systemId.Equals(currentSystemId))
        {
            return; // The value of the system reference has not changed.
        }

        currentSystemFamily.AsEditable().SetProperty(s => s.SystemId, systemId);
    }

    [SideEffects]
    private void AttachToLevel(IReadOnlyExchangeProductInstance productInstance, IProductInstance repositoryInstance)
    {
        // Write the level reference only if it differs from the value set on the repository instance.
        var currentLevelFamily = repositoryInstance.GetOrAttachTransientFamily<IProductCurrentLevel>();
        var currentLevelId = currentLevelFamily.Facade().LevelId;

        // Without a level the target is the empty instance id, which clears any level previously
        // set in the repository.
        var levelId = InstanceId.Empty;

        if (productInstance.HasLevel())
        {
            // The level arrives as a serialized value and is turned back into an instance id by
            // the injected serializer before the comparison.
            levelId = _instanceIdSerializer.Deserialize(productInstance.Level.SerializedValue);
        }

        if (levelId.Equals(currentLevelId))
        {
            return; // The value of the level reference has not changed.
        }

        currentLevelFamily.AsEditable().SetProperty(l => l.LevelId, levelId);
    }
}
