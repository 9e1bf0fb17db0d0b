using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Drop;

/// <summary>
/// Works out where dropped signals land on the ports of their hosts.
/// </summary>
public static class SignalDrop {

    /// <summary>
    /// Resolves the drop into moves, suitable for both device aims and port aims.
    /// </summary>
    /// <remarks>
    /// Signals are taken in the caller's order, each onto the first port with room for it, the hosts in their order.
    /// Signals that no aimed port accepts are handed back as <c>Unfit</c>, those that find no room as <c>Overflow</c>.
    /// </remarks>
    public static DropPlan<TSignal, THost> Plan<TSignal, THost, TKey>(
        ImmutableArray<TSignal> signals,
        ImmutableArray<DropHost<TSignal, THost>> hosts,
        DropAim aim,
        Func<TSignal, TKey> keyOf,
        Func<TSignal, bool> standsOnTarget)
        where TSignal : struct, IUnitSignal
        where THost : class {

        Guard.ThrowIf.Argument.IsNull(keyOf);
        Guard.ThrowIf.Argument.IsNull(standsOnTarget);

        // Only the first host is searched for the aimed port; the other hosts never supply the
        // target.
        var target = aim.PortId == 0 || hosts.IsEmpty
            ? null
            : hosts[0].Fill.Port(aim.PortId);

        //
        // The keys of what already stands on the aimed port, so that such a signal is not put there again.
        //
        var held = target is null
            ? []
            : target.Signals.Select(placed => keyOf(placed.Signal)).ToHashSet();

        var room = new Room<TSignal>();

        var moves = ImmutableArray.CreateBuilder<DropMove<TSignal, THost>>();
        var overflow = ImmutableArray.CreateBuilder<TSignal>();
        var unfit = ImmutableArray.CreateBuilder<TSignal>();

        foreach (var signal in signals) {
            //
            // A signal standing on the target only goes onto the aimed port itself, and only when it is not there yet.
            //
            if (standsOnTarget(signal)) {
                // Room is taken through Take, so a second drop of the same signal onto a
                // one-signal port within this plan finds it full.
                if (target is not null && target.Accepts(signal) && !held.Contains(keyOf(signal)) && room.Take(host: 0, target, signal)) {
                    moves.Add(new DropMove<TSignal, THost>(signal, hosts[0].Host, target.Id));
                }

                // A signal standing on the target is neither unfit nor overflow when it cannot
                // land; it simply yields no move.
                continue;
            }

            //
            // Fit for no port the drop aims at: such a signal stays off the wiring.
            //
            if (!TargetAccepts(hosts, aim, target, signal)) {
                unfit.Add(signal);

                continue;
            }

            //
            // Every port of every host is looked at in order, and the first one with room for the signal takes it.
            //
            var chosen = hosts
                .SelectMany((host, place) => host.Fill.FreePorts(signal, place == 0 ? aim.PortId : 0)
                                                 .Where(port => aim.Allows(port.Kind))
                                                 .Select(port => (Place: place, Port: port)))
                .Where(candidate => room.Has(candidate.Place, candidate.Port, signal))
                .Select(candidate => ((int Place, DevicePort<TSignal> Port)?)candidate)
                .FirstOrDefault();

            //
            // Accepted, yet no port has room left for it.
            //
            if (chosen is not { } point) {
                overflow.Add(signal);

                continue;
            }

            // Recorded so that later signals of this drop see the room this one used up.
            room.Take(point.Place, point.Port, signal);
            moves.Add(new DropMove<TSignal, THost>(signal, hosts[point.Place].Host, point.Port.Id));
        }

        return new DropPlan<TSignal, THost>(moves.ToImmutable(), overflow.ToImmutable(), unfit.ToImmutable());
    }

    //
    // Whether any port the drop aims at accepts the signal at all, regardless of its room.
    //
    private static bool TargetAccepts<TSignal, THost>(ImmutableArray<DropHost<TSignal, THost>> hosts,
                                                      DropAim aim,
                                                      DevicePort<TSignal>? target,
                                                      TSignal signal)
        where TSignal : struct, IUnitSignal
        where THost : class {

        //
        // With no host nothing can be ruled out.
        //
        if (hosts.IsEmpty) {
            // True here sends the signal on to the search, where with no host it ends up in
            // overflow rather than unfit.
            return true;
        }

        // A port aim is judged by the target alone, which is null when the first host lacks that
        // port, making the signal unfit.
        return aim.PortId != 0
            ? target?.Accepts(signal) ?? false
            : hosts.Any(host => host.Fill.Ports.Any(port => aim.Allows(port.Kind) && port.Accepts(signal)));
    }

    //
    // What each port still has room for during the drop, on top of what is already wired on it: a port taking
    // one signal counts as full once taken, a port taking many counts the addresses of each device nested on it.
    //
    private sealed class Room<TSignal> where TSignal : struct, IUnitSignal {

        /// <summary>Whether the signal still has room on that port.</summary>
        public bool Has(int host, DevicePort<TSignal> port, TSignal signal) {
            Guard.ThrowIf.Argument.IsNull(port);

            if (!port.TakesMany) {
                // A one-signal port has room only if it was free before the drop and nothing was
                // put on it during it.
                return port.IsFree && !_taken.Contains((host, port.Id));
            }

            //
            // A device already on the port, or nested on it during the drop, needs no further addresses.
            //
            return port.Holds(signal.DeviceKey)
                || _devices.Contains((host, port.Id, signal.DeviceKey))
                || port.HasRoomFor(_addresses.GetValueOrDefault((host, port.Id)) + signal.Addresses());
        }

        /// <summary>Puts the signal onto the port when there is room for it and records it, so that the next one goes elsewhere.</summary>
        public bool Take(int host, DevicePort<TSignal> port, TSignal signal) {
            Guard.ThrowIf.Argument.IsNull(port);

            if (!Has(host, port, signal)) {
                return false;
            }

            if (!port.TakesMany) {
                _taken.Add((host, port.Id));
            }
            else if (!port.Holds(signal.DeviceKey) && _devices.Add((host, port.Id, signal.DeviceKey))) {
                //
                // Only a device nested on the port for the first time takes addresses.
                //
                _addresses[(host, port.Id)] = _addresses.GetValueOrDefault((host, port.Id)) + signal.Addresses();
            }

            return true;
        }

        private readonly HashSet<(int Host, int Port)> _taken = [];
        private readonly Dictionary<(int Host, int Port), int> _addresses = [];
        private readonly HashSet<(int Host, int Port, DeviceKey Device)> _devices = [];
    }
}
