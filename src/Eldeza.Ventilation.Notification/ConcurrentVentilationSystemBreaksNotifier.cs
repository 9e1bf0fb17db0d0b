/*
 * Adapts the shared ventilation errors notifier to breaks in a ventilation system. The project's
 * break entries come from the client repository, and each product entry yields its breaks. Each
 * break's warning names the last element, the product and the position. A break is identified only
 * by its position, formatted in millimetres.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Ventilation.Notification.Resources;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Ventilation.Notification;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentVentilationSystemBreaksNotifier
    : ConcurrentVentilationErrorsNotifier<VentilationSystemBreakData, IProductVentilationSystemBreaksData, string>
{
    /// <summary>
    /// The base constructor's initial update calls the overrides below before this body runs.
    /// </summary>
    public ConcurrentVentilationSystemBreaksNotifier(
        IConcurrentClientRepository clientRepository,
        IConcurrentNotificationLog notificationLog,
        IConcurrentDataCache<IProductVentilationSystemBreaksData> productDataCache)
        : base(notificationLog, productDataCache, clientRepository)
    {
        ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        ThrowIf.Argument.IsNull(productDataCache, nameof(productDataCache));
        ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
    }

    protected override ConstantList<VentilationSystemBreakData> GetBadDatas(IProductVentilationSystemBreaksData productData)
    {
        ThrowIf.Argument.IsNull(productData, nameof(productData));

        return productData.SystemBreaks;
    }

    /// <summary>
    /// Because the id is the rounded position text, two breaks whose coordinates round to the same
    /// thousandth of a millimetre share one id and so one message. For example, X values 1000.0001
    /// and 1000.0004 both format as 1000, giving ids like "X:1000, Y:0 Z:0".
    /// </summary>
    protected override string GetId(VentilationSystemBreakData data)
    {
        return $"X:{Meter.ValueInMillimeter(data.Position.X):0.###;-0.###;0}, Y:{Meter.ValueInMillimeter(data.Position.Y):0.###;-0.###;0} Z:{Meter.ValueInMillimeter(data.Position.Z):0.###;-0.###;0}";
    }

    protected override string GetMessage(VentilationSystemBreakData data)
    {
        return Strings.BreakInVentilationSystemFound(
            data.LastElementName, data.ProductName,
            Meter.ValueInMillimeter(data.Position.X).ToString("0.###;-0.###;0"),
            Meter.ValueInMillimeter(data.Position.Y).ToString("0.###;-0.###;0"),
            Meter.ValueInMillimeter(data.Position.Z).ToString("0.###;-0.###;0"));
    }

    protected override ReadOnlyList<IDataCacheEntry<IProductVentilationSystemBreaksData>> GetProductDatas(IConcurrentClientRepository clientRepository)
    {
        ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));

        return clientRepository.GetVentilationSystemErrorsData().SystemBreaks.ToReadOnly();
    }
}
