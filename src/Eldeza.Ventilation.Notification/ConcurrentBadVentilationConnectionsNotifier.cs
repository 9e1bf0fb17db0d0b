/*
 * Adapts the shared ventilation errors notifier to bad connection roots. The project's bad-root
 * entries come from the client repository, and each product entry yields its list of bad roots.
 * Every root is keyed by its own Id, and its warning text combines status, name and position. The
 * base class decides when each message is shown, replaced or hidden.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Ventilation.Notification.Resources;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Ventilation.Notification;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public class ConcurrentBadVentilationConnectionsNotifier
    : ConcurrentVentilationErrorsNotifier<ProductInstanceVentilationConnectionBadRootData,
        IProductVentilationConnectionBadRootData, ProductInstanceId>
{
    /// <summary>
    /// The base constructor runs first and already calls the overrides below through its initial
    /// update, so those overrides must not rely on anything this constructor body sets.
    /// </summary>
    public ConcurrentBadVentilationConnectionsNotifier(
        IConcurrentNotificationLog notificationLog,
        IConcurrentDataCache<IProductVentilationConnectionBadRootData> productBadRootsDataCache,
        IConcurrentClientRepository clientRepository)
        : base(notificationLog, productBadRootsDataCache, clientRepository)
    {
        ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
        ThrowIf.Argument.IsNull(productBadRootsDataCache, nameof(productBadRootsDataCache));
        ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
    }

    protected override ConstantList<ProductInstanceVentilationConnectionBadRootData> GetBadDatas(
        IProductVentilationConnectionBadRootData productData)
    {
        ThrowIf.Argument.IsNull(productData, nameof(productData));

        return productData.ProductBadRoots;
    }

    protected override ProductInstanceId GetId(ProductInstanceVentilationConnectionBadRootData data)
    {
        ThrowIf.Argument.IsNull(data, nameof(data));

        return data.Id;
    }

    protected override string GetMessage(ProductInstanceVentilationConnectionBadRootData data)
    {
        ThrowIf.Argument.IsNull(data, nameof(data));

        // Positions are converted to millimetres and printed with at most three decimals. The
        // third format section makes a value that rounds to zero print as "0", so -0.0004 gives
        // "0" while 1234.5678 gives "1234.568".
        return Strings.VentilationError(
            data.Status,
            data.Name,
            Meter.ValueInMillimeter(data.Position.X).ToString("0.###;-0.###;0"),
            Meter.ValueInMillimeter(data.Position.Y).ToString("0.###;-0.###;0"),
            Meter.ValueInMillimeter(data.Position.Z).ToString("0.###;-0.###;0"));
    }

    protected override ReadOnlyList<IDataCacheEntry<IProductVentilationConnectionBadRootData>>
        GetProductDatas(IConcurrentClientRepository clientRepository)
    {
        ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));

        // Reads the bad-root entries of the whole project; the base class skips any entry whose
        // data cannot be obtained.
        return clientRepository.GetVentilationSystemErrorsData().ProjectBadRoots.ToReadOnly();
    }
}
