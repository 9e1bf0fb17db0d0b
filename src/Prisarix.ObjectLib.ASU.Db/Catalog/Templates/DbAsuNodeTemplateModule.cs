/*
 * I/O module unit of an ASU node template that is either held by a controller unit or stands alone
 * in the cabinet frame. HostAmong looks up the host as the first controller that has a device and
 * whose UnitId equals HostUnitId. When a host is found, KindStandingAmong is null. So StandsAmong
 * is true only for a module with no host whose device the cabinet kind accepts. Copying, holder
 * lookup and port listing all branch on this same host test.
 */
namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

/// <summary>
/// Модуль ввода-вывода шаблона узла АСУ: устанавливается на контроллер или размещается отдельно.
/// </summary>
[ItemSerializable(Name = "AsuNodeTemplateModule")]
public sealed class DbAsuNodeTemplateModule: DbAsuNodeTemplateUnit
{
    /// <summary>Код компонентной единицы контроллера — носителя модуля.</summary>
    [DatabaseSerializable]
    public int HostUnitId { get; set; }

    /// <summary>Код позиции порта контроллера, которую занимает модуль.</summary>
    [DatabaseSerializable]
    public int HostPortId { get; set; }

    /// <summary>Дескриптор модуля ввода-вывода.</summary>
    public DbOpsDevice? Device => CatalogDevice as DbOpsDevice;

    /// <inheritdoc/>
    internal override bool CanCopyIn(DbAsuNodeTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(template);
        // Copying is offered when the module stands alone or when the template layout can supply a
        // port for a copy on its holder.
        return StandsAmong(template.Units) || PortForCopyIn(template) is not null;
    }

    /// <inheritdoc/>
    internal override DbAsuNodeTemplateUnit? CopyIn(DbAsuNodeTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(template);
        // A standing-alone module needs no port lookup, so the plain base copy is returned.
        if (StandsAmong(template.Units))
            return base.CopyIn(template);
        // The port is looked up before the base copy is made, so no copy is created when the
        // layout offers no port. The copy must also be a module for its port to be set.
        if (PortForCopyIn(template) is { } portId && base.CopyIn(template) is DbAsuNodeTemplateModule copy)
        {
            // The copy takes the port chosen by the layout instead of keeping the original's
            // HostPortId.
            copy.HostPortId = portId;
            return copy;
        }
        // This is reached when no port was found or when the base copy is not a module. For
        // example, the base returns null when CatalogDevice is null.
        return null;
    }

    /// <inheritdoc/>
    internal override DbAsuNodeTemplateUnit? HolderIn(DbAsuNodeTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(template);
        // A found host controller is the holder of the module.
        if (HostAmong(template.Units) is { } host)
            return host;
        // With no host, the module holds itself only if the cabinet kind accepts it standalone.
        // Otherwise it has no holder.
        return KindStandingAlone is null ? null : this;
    }

    /// <inheritdoc/>
    internal override CabinetDeviceKind? KindStandingAmong(ImmutableArray<DbAsuNodeTemplateUnit> units) =>
        HostAmong(units) is { } _ ? null : KindStandingAlone;

    /// <inheritdoc/>
    internal override ImmutableArray<DbOpsTrainKitItem> PortsIn(DbAsuNodeTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(template);
        // Ports come from the host's slot at HostPortId. With no host, they come from the
        // standalone kind. If that is also missing, ModuleSlots is asked with a null host device.
        return HostAmong(template.Units) is { } host
            ? ModuleSlots.PortsOf(Device, host.Device, HostPortId).Ports
            : (KindStandingAlone?.StandingPorts(Device) ?? ModuleSlots.PortsOf(Device, null, HostPortId).Ports);
    }

    /// <summary>Единица носителя модуля среди единиц шаблона или <see langword="null"/>.</summary>
    internal DbAsuNodeTemplateController? HostAmong(ImmutableArray<DbAsuNodeTemplateUnit> units) =>
        units.OfType<DbAsuNodeTemplateController>().FirstOrDefault(controller =>
            controller.Device is { } && controller.UnitId == HostUnitId);

    /// <summary>Вид размещения свободного модуля шкафом остова узла.</summary>
    private CabinetDeviceKind? KindStandingAlone => CabinetKind.Instance.TakesModule(Device) ? CabinetDeviceKind.For(Device) : null;

    /// <summary>Порт для копии свободного модуля или <see langword="null"/>.</summary>
    private int? PortForCopyIn(DbAsuNodeTemplate template) =>
        TemplateLayout<AsuTemplateConnection>.Of(template, template.Connections, 0d).Holding(this)?.PortForCopyOf(this);
};
