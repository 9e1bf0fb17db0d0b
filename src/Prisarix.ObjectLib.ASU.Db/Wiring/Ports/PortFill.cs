using System.Collections.Immutable;

using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;

using static Prisarix.ObjectLib.ASU.Db.Catalog.Devices.AsuDeviceExtensions;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

/// <summary>The result of putting a set of wired signals onto a train's connections: every connection laid out as a port with the signals placed on it, the signals that were left over, and what each kind of connection amounted to.</summary>
/// <typeparam name="TSignal">The kind of signal that was wired.</typeparam>
/// <remarks>
/// This is planning rather than an edit: nothing here changes the train's existing ports.
/// </remarks>
public sealed class PortFill<TSignal> where TSignal : struct, IUnitSignal
{
	private PortFill(ImmutableArray<DevicePort<TSignal>> ports, ImmutableArray<TSignal> unplaced)
	{
		Ports = ports;
		Unplaced = unplaced;
		// Kinds are worked out from the ports and the unplaced signals together, so a kind that
		// only left-over signals call for still gets an entry.
		Kinds = KindsOf(ports, unplaced);
		// Placed signals come first in port order, then the unplaced ones; a signal on no port and
		// not unplaced does not appear.
		Signals = [.. ports.SelectMany(port => port.Signals.Select(placed => placed.Signal)), .. unplaced];
	}

	/// <summary>The connections as ports, in the order the train kit lists them.</summary>
	public ImmutableArray<DevicePort<TSignal>> Ports { get; }

	/// <summary>The signals whose wire named no connection of the train, or one that could not take them.</summary>
	public ImmutableArray<TSignal> Unplaced { get; }

	/// <summary>What the connections amount to, kind by kind, and which of those kinds cannot take every signal wired to them.</summary>
	public ImmutableArray<KindFill<TSignal>> Kinds { get; }

	/// <summary>Every signal that was wired, whether it was placed or not.</summary>
	public ImmutableArray<TSignal> Signals { get; }

	/// <summary>The connections there are on the train.</summary>
	public int Capacity => Ports.Length;

	/// <summary>The connections that have the signals of one or more devices on them, and the signals that stayed unplaced.</summary>
	public int Used => Ports.Count(port => !port.IsFree) + Unplaced.Length;

	/// <summary>The connections that have nothing on them.</summary>
	public int Free => Ports.Count(port => port.IsFree);

	/// <summary>Whether some kind of connection has more signals wired to it than it can take.</summary>
	public bool IsOverloaded => Kinds.Any(kind => kind.IsOverloaded);

	/// <summary>Puts every signal that is wired to a device onto the train's existing connections, naming the port each signal stays on, and tells what each connection then carries.</summary>
	/// <param name="connections">The train's existing connections: one port per connection, in the order the train kit lists them.</param>
	/// <param name="links">The existing wires, each naming the port it was put on; a wire that names no port, or that the port does not fit, is not placed.</param>
	/// <param name="sharing">The modules hung on the connections and the addresses to keep in reserve.</param>
	public static PortFill<TSignal> OnPorts( ImmutableArray<DbOpsTrainKitItem> connections, ImmutableArray<PortLink<TSignal>> links, PortSharing sharing )
	{
		ArgumentNullException.ThrowIfNull( sharing );
		Layout layout = new( connections, sharing );
		foreach ( PortLink<TSignal> link in links )
			layout.TakeNamed( link );
		// Every wire is tried, but a wire that cannot be placed is dropped here rather than kept
		// as unplaced, so Unplaced is always empty on this path.
		return new PortFill<TSignal>( layout.Ports(), ImmutableArray<TSignal>.Empty );
	}

	/// <summary>Puts every signal that is wired to a device onto the train's existing connections, naming the port each signal stays on; a signal that cannot be put down is left out of the set of connections and named to stay unplaced.</summary>
	/// <param name="connections">The train's existing connections: one port per connection, in the order the train kit lists them.</param>
	/// <param name="links">The existing wires, each naming the port it was put on; a wire that names no port, or that the port does not fit, is not placed.</param>
	/// <param name="sharing">The modules hung on the connections and the addresses to keep in reserve.</param>
	public static PortFill<TSignal> Linked( ImmutableArray<DbOpsTrainKitItem> connections, ImmutableArray<PortLink<TSignal>> links, PortSharing sharing )
	{
		ArgumentNullException.ThrowIfNull( sharing );
		Layout layout = new( connections, sharing );
		ImmutableArray<TSignal>.Builder unplaced = ImmutableArray.CreateBuilder<TSignal>();
		foreach ( PortLink<TSignal> link in links	)
		{
			// A wire that is refused keeps its signal in Unplaced, so Used counts it even though
			// it sits on no port.
			if ( !layout.TakeNamed( link ) )
				unplaced.Add( link.Signal );
		}
		return new PortFill<TSignal>( layout.Ports(), unplaced.ToImmutable() );
	}

	/// <summary>The connections that take the signal and have room for it, starting from the one it was taken off and going round the train in order.</summary>
	/// <param name="signal">The signal to place.</param>
	/// <param name="fromPortId">The train-kit item of the port the signal was put down on; <c>0</c> when no port was taken away first.</param>
	/// <remarks>
	/// The connections come round from <paramref name="fromPortId"/>, when it takes the signal, to the one before it; otherwise they are listed from the first.
	/// </remarks>
	public ImmutableArray<DevicePort<TSignal>> FreePorts( TSignal signal, int fromPortId )
	{
		// The start port must both match the id and take the signal; a port id of zero or less, or
		// a port that would refuse the signal, falls back to starting at the first port.
		DevicePort<TSignal>? start = fromPortId > 0 ? Ports.FirstOrDefault( port => port.Id == fromPortId && port.Accepts( signal ) ) : null;
		// Rotating by index: with five ports and the start at index 3, the order is 3, 4, 0, 1, 2.
		int fromIndex = start == null ? 0 : Ports.IndexOf( start );
		return
		[
			.. Ports.Skip( fromIndex ).Concat( Ports.Take( fromIndex ) ).Where( port => port.Accepts( signal ) && port.HasRoomFor( signal ) )
		];
	}

	/// <summary>The connection with the given train-kit item.</summary>
	public DevicePort<TSignal>? Port( int id )
		=> Ports.FirstOrDefault( port => port.Id == id );

	/// <summary>The kinds of connection the train has and the kinds the unplaced signals call for, each with its ports and the signals it could not take.</summary>
	private static ImmutableArray<KindFill<TSignal>> KindsOf( ImmutableArray<DevicePort<TSignal>> ports, ImmutableArray<TSignal> unplaced )
	{
		// Distinct relies on PortKind equality, which ignores the identity of the connection, so
		// two connections of the same type give one kind.
		ImmutableArray<PortKind> portKinds = [.. ports.Select( port => port.Kind ).Distinct()];
		ImmutableArray<(TSignal Signal, PortKind Kind)> leftOver = [.. unplaced.Select( signal => (signal, KindOf( signal, portKinds )) )];

		return
		[
			.. portKinds.Concat( leftOver.Select( left => left.Kind ) ).Distinct().Select( kind => new KindFill<TSignal>( kind, [.. ports.Where( port => port.Kind.Equals( kind ) )], [.. leftOver.Where( left => left.Kind.Equals( kind ) ).Select( left => left.Signal )] ) )
		];
	}

	/// <summary>The kind of connection a signal calls for: the train's kind equal to the one asked for, else the train's first kind that takes the signal, else the kind asked for.</summary>
	private static PortKind KindOf( TSignal signal, ImmutableArray<PortKind> portKinds )
	{
		// The lookup order matters: an exact kind of the train wins over one that merely takes the
		// signal, and only when neither exists is the asked kind kept.
		DbOpsLink? type = signal.Connection.ConnectionType();
		PortKind asked = PortKind.NeededBy( type );
		return
			portKinds.FirstOrDefault( asked.Equals ) ??
			portKinds.FirstOrDefault( kind => kind.Takes( type ) ) ??
			asked;
	}

	/// <summary>The connections of a train and the signals that have been put down on each of them, with the next free place on them. The addresses of a device are counted once per connection, however many of its signals sit there.</summary>
	private sealed class Layout
	{
		private readonly ImmutableArray<DbOpsTrainKitItem> _connections;
		private readonly ImmutableArray<PortKind> _kinds;
		private readonly ImmutableArray<string> _labels;
		private readonly ImmutableArray<bool> _takesMany;
		private readonly ImmutableArray<int?> _capacities;
		private readonly ImmutableArray<ImmutableArray<DbOpsDevice>> _modules;
		private readonly ImmutableArray<int> _moduleAddresses;
		/// <summary>
		/// Every array is indexed by the position of the connection in the kit, so all of them must
		/// be built from the same connections in the same order.
		/// </summary>
		private readonly List<PortLink<TSignal>>[] _links;
		/// <summary>
		/// A device's addresses are counted once per connection: this set records which devices are
		/// already counted on each port.
		/// </summary>
		private readonly HashSet<DeviceKey>[] _devices;
		private readonly int[] _signalAddresses;

		public Layout( ImmutableArray<DbOpsTrainKitItem> connections, PortSharing sharing )
		{
			ArgumentNullException.ThrowIfNull( sharing );
			_connections = connections;
			_kinds = [.. connections.Select( connection => PortKind.Of( connection.ConnectionType() ) )];
			_labels = PortLabels.Of( connections );
			_takesMany = [.. connections.Select( connection => connection.TakesMany() )];
			// Capacity already leaves out the reserved addresses; it may be null.
			_capacities = [.. connections.Select( connection => connection.AddressCapacity( sharing.AddressReserve ) )];
			_modules = [.. connections.Select( connection => ModuleSlots.HungOn( connection, sharing.Modules ) )];
			_moduleAddresses = [.. _modules.Select( modules => modules.Sum( module => OpsLinkRules.AddressesOf( module ) ) )];
			_links = [.. connections.Select( _ => new List<PortLink<TSignal>>() )];
			_devices = [.. connections.Select( _ => new HashSet<DeviceKey>() )];
			_signalAddresses = new int[connections.Length];
		}

		/// <summary>Puts the wire on the connection it names, if the train has that connection and it takes the signal.</summary>
		public bool TakeNamed( PortLink<TSignal> link )
		{
			for ( int index = 0; index < _connections.Length; index++ )
			{
				// The wire is matched by the train id of the connection; with two connections
				// sharing a train id, only the first is ever tried.
				if ( _connections[index].TrainId != link.PortId )
					continue;

				// A port that takes only one wire refuses a second one even of a fitting kind, and
				// the wire is not tried on any other port.
				if ( !_kinds[index].Takes( link.Signal.Connection.ConnectionType() ) || ( !_takesMany[index] && _links[index].Count > 0 ) )
					return false;

				Put( index, link );
				return true;
			}
			return false;
		}

		/// <summary>The connections, with the signals that have been put on each.</summary>
		public ImmutableArray<DevicePort<TSignal>> Ports()
		{
			ImmutableArray<DevicePort<TSignal>>.Builder ports = ImmutableArray.CreateBuilder<DevicePort<TSignal>>( _connections.Length );

			for ( int index = 0; index < _connections.Length; index++ )
			{
				ImmutableArray<PortSignal<TSignal>> signals = SignalsOn( index, out string nextAddress );
				ports.Add( new DevicePort<TSignal>( _connections[index], _kinds[index], _labels[index], signals, _capacities[index], _moduleAddresses[index], _signalAddresses[index], nextAddress ) );
			}

			return ports.MoveToImmutable();
		}

		private void Put( int port, PortLink<TSignal> link )
		{
			_links[port].Add( link );
			// Only the first signal of a device on this port adds its addresses; later signals of
			// the same device share them.
			if ( _devices[port].Add( link.Signal.DeviceKey ) )
				_signalAddresses[port] += link.Signal.Addresses();
		}

		/// <summary>What is put on the connection, each signal gathered on the device's addresses, and the first free place on the connection, when it has one left.</summary>
		private ImmutableArray<PortSignal<TSignal>> SignalsOn( int port, out string nextAddress )
		{
			nextAddress = string.Empty;
			if ( !_takesMany[port] )
				return [.. _links[port].Select( link => new PortSignal<TSignal>( link.Signal, string.Empty, false ) )];

			DbOpsTrainKitItem connection = _connections[port];
			int last = connection.LastAddress();
			int next = connection.FirstAddress();

			// Modules take the first addresses of the connection, before any signal is numbered.
			foreach ( DbOpsDevice module in _modules[port] )
				Number( ref next, last, OpsLinkRules.AddressesOf( module ) );

			Dictionary<DeviceKey, string> onDevice = [];
			ImmutableArray<PortSignal<TSignal>>.Builder signals = ImmutableArray.CreateBuilder<PortSignal<TSignal>>( _links[port].Count );

			// Signals are numbered by their sort order, not by the order the wires came in, so the
			// same wires always get the same addresses.
			foreach ( PortLink<TSignal> link in _links[port].OrderBy( link => link.SortOrder ) )
			{
				if ( !onDevice.TryGetValue( link.Signal.DeviceKey, out string? address ) )
				{
					address = Number( ref next, last, link.Signal.Addresses() );
					onDevice.Add( link.Signal.DeviceKey, address );
				}

				// An empty address means the connection ran out of addresses before this device
				// was reached; the flag marks that signal.
				signals.Add( new PortSignal<TSignal>( link.Signal, address, address.Length == 0 ) );
			}

			// The next address is shown only while one is left; once next has passed the last
			// address it stays empty.
			if ( next <= last )
				nextAddress = OpsLinkRules.AddressText( [next] );

			return signals.MoveToImmutable();
		}

		/// <summary>Numbers <paramref name="addresses"/> from the address <paramref name="next"/> on, advancing it past them, and writes the range that was taken, or nothing when <paramref name="next"/> is already past <paramref name="last"/>.</summary>
		private static string Number( ref int next, int last, int addresses )
		{
			// Once past the last address, nothing more is numbered; a range that starts in bounds
			// is still taken whole even if it runs past the last address.
			if ( next > last )
				return string.Empty;

			ImmutableArray<int> range = OpsLinkRules.AddressRange( next, addresses, [] );
			// The next free address follows the end of the range just taken, so with next at 4 and
			// a range of 4, 5, 6 it becomes 7.
			next = range[^1] + 1;
			return OpsLinkRules.AddressText( range );
		}
	}
}
