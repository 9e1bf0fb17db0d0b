/*
 * Shows an error message for each product that the repository lists as having outdated connection
 * points, taken from the old-families report. Each message is formatted from a fixed literal, the
 * product's point count and its name. It carries no resolve action, so the base default of null
 * applies.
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
internal sealed class ConcurrentOldConnectionPointsNotifier :
    ConcurrentIncorrectProductsNotifier<RepositoryObjectId, ProductWithOldConnectionPoints,
        IProductsWithOldConnectionPointsData>
{
    public ConcurrentOldConnectionPointsNotifier(IConcurrentNotificationLog notificationLog,
        IConcurrentClientRepository clientRepository)
        : base(clientRepository, notificationLog)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
    }

    protected override IReadOnlyDictionary<RepositoryObjectId, ProductWithOldConnectionPoints> GetIncorrectProducts(
        IConcurrentClientRepository clientRepository)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));

        // Only the connection points part of the old-families report is used here; the meshes part
        // feeds ConcurrentOldMeshesNotifier.
        return clientRepository.GetProductsWithOldFamilies().ProductsWithOldConnectionPointsData.IncorrectProducts;
    }

    protected override string GetMessage(ProductWithOldConnectionPoints familyData)
    {
        // Changes to the point count rebuild the message only if the data's Equals reflects them,
        // since IsDataEqual is not overridden.
        Guard.ThrowIf.Argument.IsNull(familyData, nameof(familyData));

        return Resources.Strings.OutdatedConnectionPointOptionWasFound(
            "ELDEZA_CONVERT_CONNECTION_POINTS",
            familyData.PointsCount,
            familyData.Name);
    }
}
