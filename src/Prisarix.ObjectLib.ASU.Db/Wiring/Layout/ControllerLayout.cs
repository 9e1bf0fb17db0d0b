using System.Collections.Immutable;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Drop;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Layout;

/// <summary>
/// How a free-hanging unit is shaped — the rules that differ between one controller's family and the next, supplied by whoever owns the tables.
/// </summary>
/// <typeparam name="TSignal">Signal type</typeparam>
/// <typeparam name="TUnit">Unit record type</typeparam>
public sealed class LayoutRules<TSignal, TUnit>
	where TSignal : struct, IUnitSignal
	where TUnit : class {
	private readonly Func<TUnit, ImmutableArray<PortLink<TSignal>>> _linksOf;
	private readonly PortPlacement<TSignal> _placement;

	public LayoutRules(Func<TUnit, ImmutableArray<PortLink<TSignal>>> linksOf, double addressReserve, PortPlacement<TSignal> placement, IEqualityComparer<TUnit> units) {
		Guard.ThrowIf.Argument.IsNull(linksOf);
		Guard.ThrowIf.Argument.IsNull(placement);
		Guard.ThrowIf.Argument.IsNull(units);

		_linksOf = linksOf;
		_placement = placement;
		AddressReserve = addressReserve;
		Units = units;
	}

	/// <summary>
	/// Share of an address left over when a focus is taken
	/// </summary>
	public double AddressReserve { get; }

	/// <summary>
	/// Identity of a unit
	/// </summary>
	public IEqualityComparer<TUnit> Units { get; }

	/// <summary>
	/// Lays out a free-hanging controller and the modules seated on it
	/// </summary>
	/// <param name="controller">Free-hanging unit</param>
	/// <param name="device">Device behind the unit</param>
	/// <param name="kind">Kind of the unit</param>
	/// <param name="modules">Modules and the train each occupies</param>
	/// <returns>Layout</returns>
	public ControllerLayout<TSignal, TUnit> Of(TUnit controller, IDbObject device, CabinetDeviceKind kind, ImmutableArray<HungUnit<TUnit>> modules) {
		Guard.ThrowIf.Argument.IsNull(controller);
		Guard.ThrowIf.Argument.IsNull(kind);

		// Each seat is reduced to its device and host port for port sharing; the host's own
		// placement reserves room for these seats.
		ImmutableArray<HungModule> hung = [.. modules.Select(module => new HungModule(module.Device, module.HostPortId))];
		ImmutableArray<DbOpsTrainKitItem> standing = kind.StandingPorts(device);
		// The controller's standing ports are filled with its own links, sharing addresses with
		// the seated modules by the reserve share.
		PortFill<TSignal> fill = _placement(standing, _linksOf(controller), new PortSharing(hung, AddressReserve));
		// Connectors are worked out only for kinds that link with any device; otherwise the list
		// is empty.
		ImmutableArray<Connector> connectors = kind.LinksWithAny ? Connector.Of(device, standing) : [];

		return new ControllerLayout<TSignal, TUnit>(controller, device, kind, fill, connectors,
			[.. modules.Select(module => ModuleOf(module, device, fill))], this);
	}

	private ModuleLayout<TSignal, TUnit> ModuleOf(HungUnit<TUnit> module, IDbObject host, PortFill<TSignal> hostFill) {
		ModulePorts ports = ModuleSlots.PortsOf(module.Device, host, module.HostPortId);
		DbOpsTrainKitItem? hostPort = ports.HostPort;
		// The module's host port is matched by reference against the host's filled ports to carry
		// over its label and overfull flag.
		DevicePort<TSignal>? hostDot = hostPort is null ? null : hostFill.Ports.FirstOrDefault(port => port.Connection == hostPort);

		return new ModuleLayout<TSignal, TUnit>(module,
			hostPort, hostDot?.Label ?? string.Empty, hostDot?.IsOverfull ?? false,
			_placement(ports.Free, _linksOf(module.Unit), new PortSharing([], AddressReserve)),
			ports.Connectors);
	}
}

/// <summary>
/// A free-hanging unit's address map — its own ports and those of every module seated on it
/// </summary>
/// <typeparam name="TSignal">Signal type</typeparam>
/// <typeparam name="TUnit">Unit record type</typeparam>
public sealed class ControllerLayout<TSignal, TUnit>
	where TSignal : struct, IUnitSignal
	where TUnit : class {
	private readonly LayoutRules<TSignal, TUnit> _rules;
	private readonly CabinetDeviceKind _kind;

	internal ControllerLayout(TUnit unit, IDbObject device, CabinetDeviceKind kind, PortFill<TSignal> fill, ImmutableArray<Connector> connectors, ImmutableArray<ModuleLayout<TSignal, TUnit>> modules, LayoutRules<TSignal, TUnit> rules) {
		Guard.ThrowIf.Argument.IsNull(unit);
		Guard.ThrowIf.Argument.IsNull(kind);
		Guard.ThrowIf.Argument.IsNull(fill);
		Guard.ThrowIf.Argument.IsNull(rules);

		Unit = unit;
		Device = device;
		_kind = kind;
		Fill = fill;
		Connectors = connectors;
		Modules = modules;
		_rules = rules;
		// Signals lists the controller's own signals first, then each module's in module order.
		Signals = fill.Signals.AddRange(modules.SelectMany(module => module.Signals));
	}

	/// <summary>
	/// Free-hanging unit
	/// </summary>
	public TUnit Unit { get; }

	/// <summary>
	/// Device behind the unit
	/// </summary>
	public IDbObject Device { get; }

	/// <summary>
	/// Signals on the unit itself
	/// </summary>
	public PortFill<TSignal> Fill { get; }

	/// <summary>
	/// Modules and the train each occupies
	/// </summary>
	public ImmutableArray<ModuleLayout<TSignal, TUnit>> Modules { get; }

	/// <summary>
	/// Connectors to which modules connect
	/// </summary>
	public ImmutableArray<Connector> Connectors { get; }

	/// <summary>
	/// Every signal the unit and its modules carry
	/// </summary>
	public ImmutableArray<TSignal> Signals { get; }

	/// <summary>
	/// All signals of the family
	/// </summary>
	public int TotalCapacity => Fill.Capacity + Modules.Sum(module => module.Fill.Capacity);

	/// <summary>
	/// Signals placed in the family
	/// </summary>
	public int TotalUsed => Fill.Used + Modules.Sum(module => module.Fill.Used);

	/// <summary>
	/// Room left in the family
	/// </summary>
	public int TotalFree => Fill.Free + Modules.Sum(module => module.Fill.Free);

	/// <summary>
	/// True if the unit's own device carries modules, not only signals
	/// </summary>
	public bool TakesModules => ModuleSlots.TakesModules(Device, _kind);

	/// <summary>
	/// True if the unit itself plugs into another unit
	/// </summary>
	public bool IsModule => ControllerKind.Instance.Takes(_kind);

	/// <summary>
	/// True if the unit carries signals at all
	/// </summary>
	public bool TakesSignals => _kind.TakesSignals;

	/// <summary>
	/// Table kinds the unit takes as its modules
	/// </summary>
	public ImmutableArray<Type> ModuleTables => _kind.ChildTables;

	/// <summary>
	/// Modules seated on a given port of the host
	/// </summary>
	/// <param name="portId">Port of the host</param>
	/// <returns>Modules the way they are seated</returns>
	public ImmutableArray<ModuleLayout<TSignal, TUnit>> ModulesOn(int portId) {
		// A module with no host port never matches any port id.
		return [.. Modules.Where(module => module.HostPort?.TrainId == portId)];
	}

	/// <summary>
	/// Label of a port on the unit, or nothing if there is no such port
	/// </summary>
	/// <param name="portId">Port address on the unit</param>
	/// <returns>Label</returns>
	public string PortLabel(int portId) {
		// An unknown port gives an empty label rather than null.
		return Fill.Port(portId)?.Label ?? string.Empty;
	}

	/// <summary>
	/// True if the unit or a module of the family is the given unit
	/// </summary>
	/// <param name="device">Unit</param>
	/// <returns>The unit is in the family</returns>
	public bool Holds(TUnit device) {
		Guard.ThrowIf.Argument.IsNull(device);

		// Identity goes by the comparer given to the rules, not by reference.
		return _rules.Units.Equals(Unit, device) || Modules.Any(module => _rules.Units.Equals(module.Unit, device));
	}

	/// <summary>
	/// Map of a unit in the family
	/// </summary>
	/// <param name="unit">Unit</param>
	/// <returns>Map</returns>
	public PortFill<TSignal>? FillOf(TUnit unit) {
		Guard.ThrowIf.Argument.IsNull(unit);

		// The controller itself is checked first; a unit neither the controller nor a module gives
		// null.
		return _rules.Units.Equals(Unit, unit) ? Fill : Modules.FirstOrDefault(module => _rules.Units.Equals(module.Unit, unit))?.Fill;
	}

	/// <summary>
	/// Layout of the family as if a unit in it carried a different device
	/// </summary>
	/// <param name="unit">Unit in the family</param>
	/// <param name="device">Device to take its place</param>
	/// <returns>Layout</returns>
	public ControllerLayout<TSignal, TUnit> WithDevice(TUnit unit, IDbObject device) {
		Guard.ThrowIf.Argument.IsNull(unit);

		ImmutableArray<HungUnit<TUnit>> hung = [.. Modules.Select(module => new HungUnit<TUnit>(module.Unit,
			_rules.Units.Equals(module.Unit, unit) ? device as DbOpsDevice : module.Device, module.HostPortId))];

		// The layout is rebuilt from scratch with the same kind and seats, so fill, connectors and
		// totals all follow the swapped device.
		return _rules.Of(Unit, _rules.Units.Equals(Unit, unit) ? device : Device, _kind, hung);
	}

	/// <summary>
	/// Ports the device can be seated on, already arranged for its type
	/// </summary>
	/// <param name="module">Device table object</param>
	/// <param name="except">Module kept out of the reckoning — one being moved or copied</param>
	/// <returns>Ports in order</returns>
	public ImmutableArray<DbOpsTrainKitItem> PortsFor(DbOpsDevice module, TUnit? except = null) {
		Guard.ThrowIf.Argument.IsNull(module);

		// A device the kind does not take gets no ports, so Fits is false for it too.
		return Takes(module) ? Room(except).PortsFor(module) : ImmutableArray<DbOpsTrainKitItem>.Empty;
	}

	/// <summary>
	/// True if there is a free port the device can be seated on
	/// </summary>
	/// <param name="module">Device table object</param>
	/// <returns>True if there is a port</returns>
	public bool Fits(DbOpsDevice module) {
		Guard.ThrowIf.Argument.IsNull(module);

		return !PortsFor(module).IsEmpty;
	}

	/// <summary>
	/// Gives the module a train for the first port with room when no port fits it as it is
	/// </summary>
	/// <param name="module">Device table object</param>
	public void Prepare(DbOpsDevice module) {
		Guard.ThrowIf.Argument.IsNull(module);

		// A train is added only when the kind takes the device and no port fits it as it is, so a
		// module that already fits is left untouched.
		if (Takes(module) && !Fits(module)) {
			// Room is reckoned with every seated module counted, since nothing is being moved
			// here.
			DbOpsTrainKitItem? hostPort = Room().FirstWithRoom(module);
			if (hostPort is not null) {
				((DbContactTrainProvider)module).AddTrain(hostPort.DbSlotSocket);
			}
		}
	}

	/// <summary>
	/// Port a copy of the module is seated on — the original's port if it still has room, else the first free one; nothing if the module is not in the family
	/// </summary>
	/// <param name="module">Module itself</param>
	/// <returns>Port</returns>
	public int? PortForCopyOf(TUnit module) {
		Guard.ThrowIf.Argument.IsNull(module);

		ModuleLayout<TSignal, TUnit>? original = Modules.FirstOrDefault(other => _rules.Units.Equals(other.Unit, module));
		// A module with no device behind it gets no port, the same as one not in the family.
		if (original?.Device is null) {
			return null;
		}

		ImmutableArray<DbOpsTrainKitItem> free = PortsFor(original.Device);
		// The original port is kept only if it is still among the ports PortsFor returns;
		// otherwise the first such port is used, and null comes back when none is left.
		return !free.Any(port => port.TrainId == original.HostPortId)
			? free.FirstOrDefault()?.TrainId
			: original.HostPortId;
	}

	/// <summary>
	/// Plans how a drop lands — standing signals onto the unit, modules onto modules
	/// </summary>
	/// <typeparam name="TKey">Identity of the signal in the reach</typeparam>
	/// <param name="signals">Dragged signals</param>
	/// <param name="device">Unit dropped on the diagram</param>
	/// <param name="aim">What of the diagram the spot is over</param>
	/// <param name="keyOf">Identity used when checking room already holds the signal through the interface</param>
	/// <returns>What the spot takes</returns>
	public DropPlan<TSignal, TUnit> PlanDrop<TKey>(ImmutableArray<TSignal> signals, TUnit device, DropAim aim, Func<TSignal, TKey> keyOf) {
		Guard.ThrowIf.Argument.IsNull(device);
		Guard.ThrowIf.Argument.IsNull(keyOf);

		ImmutableArray<DropHost<TSignal, TUnit>> family = FamilyOf(device);
		// Without ModulesOn the aim reaches only the first host of the family: the controller
		// itself when the drop is on it, or the one matching module otherwise.
		ImmutableArray<DropHost<TSignal, TUnit>> reach = aim.ReachesModules ? family : [.. family.Take(1)];

		// The standing set is built from the whole family, not just the reach, so a signal already
		// on a module still counts as placed when the drop only reaches the controller.
		HashSet<TKey> standing = [.. family.SelectMany(host => host.Fill.Ports).SelectMany(port => port.Signals).Select(placed => keyOf(placed.Signal))];

		// Duplicates among dragged signals are dropped by key before planning; for a repeated key
		// DistinctBy keeps the first one met.
		return SignalDrop.Plan([.. signals.DistinctBy(keyOf)], reach, aim, keyOf, signal => standing.Contains(keyOf(signal)));
	}

	private ImmutableArray<DropHost<TSignal, TUnit>> FamilyOf(TUnit device) {
		IEnumerable<DropHost<TSignal, TUnit>> modules = Modules.Select(module => new DropHost<TSignal, TUnit>(module.Unit, module.Fill));

		// Dropping on the controller yields it first and then every module; dropping on a module
		// yields only that module, and an unknown unit yields an empty family.
		return _rules.Units.Equals(Unit, device)
			? [.. modules.Prepend(new DropHost<TSignal, TUnit>(Unit, Fill))]
			: [.. modules.Where(host => _rules.Units.Equals(host.Host, device))];
	}

	private bool Takes(IDbObject module) {
		return _kind.TakesDevice(module);
	}

	private ModuleRoom Room(TUnit? except = null) {
		// The excepted module is left out so that its own seat counts as free while it is being
		// moved or copied.
		ImmutableArray<HungModule> hung = [.. Modules.Where(module => except is null || !_rules.Units.Equals(module.Unit, except)).Select(module => module.Hung)];

		return new ModuleRoom(Device, new PortSharing(hung, _rules.AddressReserve), SignalAddressesOn);
	}

	private int SignalAddressesOn(int portId) {
		// A port not found on the unit counts as carrying no signal addresses.
		return Fill.Port(portId)?.SignalAddresses ?? 0;
	}
}

/// <summary>
/// Free-hanging unit met through a module, and the train the module is seated on
/// </summary>
/// <typeparam name="TUnit">Unit record type</typeparam>
/// <param name="Unit">Free-hanging unit</param>
/// <param name="Device">Device behind the unit</param>
/// <param name="HostPortId">Port of the host the module is seated on</param>
public readonly record struct HungUnit<TUnit>(
	TUnit Unit,
	DbOpsDevice? Device,
	int HostPortId
) where TUnit : class;
