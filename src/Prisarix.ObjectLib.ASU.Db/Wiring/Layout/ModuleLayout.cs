using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Layout;

/// <summary>
/// One module as hung on its host port: the port itself, the fill of the module's ports and its connectors.
/// </summary>
public sealed class ModuleLayout<TSignal, TUnit>
    where TSignal : struct, IUnitSignal
    where TUnit : class {

    /// <summary>
    /// The host port is passed apart from the hung unit because it may be absent, in which case the
    /// module counts as detached; the label still has to be given so that something can be shown
    /// for it.
    /// </summary>
    internal ModuleLayout(HungUnit<TUnit> hung,
                          DbOpsTrainKitItem? hostPort,
                          string hostPortLabel,
                          bool isOverfull,
                          PortFill<TSignal> fill,
                          ImmutableArray<Connector> connectors) {
        Guard.ThrowIf.Argument.IsNull(hostPortLabel);
        Guard.ThrowIf.Argument.IsNull(fill);

        _hung = hung;
        HostPort = hostPort;
        HostPortLabel = hostPortLabel;
        IsOverfull = isOverfull;
        Fill = fill;
        Connectors = connectors;
    }

    /// <summary>
    /// Unit, device and host port id always come from the hung unit, so they cannot disagree with
    /// what the module was built from.
    /// </summary>
    public TUnit Unit => _hung.Unit;
    public DbOpsDevice Device => _hung.Device;
    public int HostPortId => _hung.HostPortId;

    /// <summary>The port this module is hung on, or <c>null</c> when that port is absent.</summary>
    public DbOpsTrainKitItem? HostPort { get; }

    /// <summary>The name shown for the host port, also when the port is absent.</summary>
    public string HostPortLabel { get; }
    public bool IsDetached => HostPort is null;
    public bool IsOverfull { get; }
    public PortFill<TSignal> Fill { get; }
    public ImmutableArray<Connector> Connectors { get; }

    /// <summary>Whether the kit has to be looked at before the wiring of this module is trusted.</summary>
    public bool NeedsAttention => IsDetached || IsOverfull || Fill.IsOverloaded;

    /// <summary>The signals wired onto this module.</summary>
    public ImmutableArray<TSignal> Signals => Fill.Signals;

    private readonly HungUnit<TUnit> _hung;
    /// <summary>
    /// Built anew on each read from the device and host port id alone, so the unit plays no part in
    /// it.
    /// </summary>
    internal HungModule Hung => new(Device, HostPortId);
}
