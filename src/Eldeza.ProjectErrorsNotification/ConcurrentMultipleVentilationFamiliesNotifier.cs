/*
 * Shows an error message for each product that the repository reports as having several
 * ventilation families, and lists those family names comma-separated in the text. It narrows the
 * base comparison to the product name and its family names, so a message is rebuilt only when one
 * of those changes.
 */
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.Scaffolding;

namespace Eldeza.ProjectErrorsNotification;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentMultipleVentilationFamiliesNotifier :
    ConcurrentIncorrectProductsNotifier<RepositoryObjectId, ProductWithMultipleVentilationFamilies,
        IProductsWithMultipleVentilationFamiliesData>
{
    public ConcurrentMultipleVentilationFamiliesNotifier(IConcurrentClientRepository clientRepository,
        IConcurrentNotificationLog notificationLog)
        : base(clientRepository, notificationLog)
    {
        Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
    }

    protected override IReadOnlyDictionary<RepositoryObjectId, ProductWithMultipleVentilationFamilies>
        GetIncorrectProducts(IConcurrentClientRepository clientRepository)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));

        return clientRepository.GetProductsWithMultipleVentilationFamilies().IncorrectProducts;
    }

    protected override string GetMessage(ProductWithMultipleVentilationFamilies incorrectProductData)
    {
        Guard.ThrowIf.Argument.IsNull(incorrectProductData, nameof(incorrectProductData));

        // Family names are joined with ", " in their given order, so ["F1", "F2"] gives "F1, F2".
        return Resources.Strings.MoreThanOneVentilationEquipmentOptionFound(
            string.Join(", ", incorrectProductData.FamilyNames), incorrectProductData.Name);
    }

    protected override bool IsDataEqual(ProductWithMultipleVentilationFamilies first,
        ProductWithMultipleVentilationFamilies second)
    {
        Guard.ThrowIf.Argument.IsNull(second, nameof(second));
        Guard.ThrowIf.Argument.IsNull(first, nameof(first));

        // The name is compared ordinally and the families by SequenceEqual, which is
        // order-sensitive: ["F1","F2"] against ["F2","F1"] counts as a change and shows the
        // message again with the new order.
        return first.Name.Equals(second.Name, StringComparison.Ordinal) && first.FamilyNames.SequenceEqual(second.FamilyNames);
    }
}
