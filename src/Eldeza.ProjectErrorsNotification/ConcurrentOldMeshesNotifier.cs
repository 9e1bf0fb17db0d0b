/*
 * Shows an error message for each product that the repository lists as having outdated meshes,
 * taken from the meshes part of the old-families report. Each message is formatted from a fixed
 * literal, the mesh count and the product name, with no resolve action.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.OldFamilies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.Scaffolding;

namespace Eldeza.ProjectErrorsNotification;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentOldMeshesNotifier :
    ConcurrentIncorrectProductsNotifier<RepositoryObjectId, ProductWithOldMeshes, IProductsWithOldMeshesData>
{
    public ConcurrentOldMeshesNotifier(IConcurrentNotificationLog notificationLog,
        IConcurrentClientRepository clientRepository)
        : base(clientRepository, notificationLog)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
    }

    protected override IReadOnlyDictionary<RepositoryObjectId, ProductWithOldMeshes> GetIncorrectProducts(
        IConcurrentClientRepository clientRepository)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));

        // The report is read fresh on every update; the base then decides which messages to hide,
        // keep or show.
        return clientRepository.GetProductsWithOldFamilies().ProductsWithOldMeshesData.IncorrectProducts;
    }

    protected override string GetMessage(ProductWithOldMeshes familyData)
    {
        Guard.ThrowIf.Argument.IsNull(familyData, nameof(familyData));

        return Resources.Strings.OutdatedMeshOptionWasFound("ELDEZA_CONVERT_GRAPHICS", familyData.MeshesCount,
            familyData.Name);
    }
}
