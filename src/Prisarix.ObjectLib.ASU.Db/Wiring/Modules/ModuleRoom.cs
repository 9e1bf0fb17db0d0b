/*
 * Decides which ports of a host can still take a module's addresses. The addresses used on a port
 * are counted from two sources: the modules recorded on it in the shared PortSharing, and the
 * signal addresses that the injected function reports for the port's TrainId. A port whose
 * capacity has no value counts as unlimited. PortsFor returns every port that fits and
 * FirstWithRoom returns the first one.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Common;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Modules
{
    /// <summary>Free slot room on a host's free ports, the modules and the signals included</summary>
    public sealed class ModuleRoom
    {
        /// <summary>
        /// May be null; PortsFor then returns an empty array and FirstWithRoom returns null.
        /// </summary>
        private readonly IDbObject _host;
        private readonly PortSharing _sharing;
        /// <summary>
        /// Takes a port's TrainId and returns how many addresses signals already use on that port,
        /// so module room is checked against what is left.
        /// </summary>
        private readonly Func<Int32, Int32> _signalAddressesOn;

        public ModuleRoom(IDbObject host, PortSharing sharing, Func<Int32, Int32> signalAddressesOn)
        {
            Guard.ThrowIf.Argument.IsNull(sharing, nameof(sharing));
            Guard.ThrowIf.Argument.IsNull(signalAddressesOn, nameof(signalAddressesOn));

            _host = host;
            _sharing = sharing;
            _signalAddressesOn = signalAddressesOn;
        }

        /// <summary>Ports on the host that take the module and still have room for it</summary>
        public ImmutableArray<DbOpsTrainKitItem> PortsFor(DbOpsDevice module)
        {
            Guard.ThrowIf.Argument.IsNull(module, nameof(module));

            // A port qualifies only when the module gets an upstream connection on it and the
            // module's addresses still fit.
            return (_host?.Connections() ?? ImmutableArray<DbOpsTrainKitItem>.Empty)
                .Where(port => ModuleSlots.UpstreamOf(module, port) is not null && HasRoom(port, OpsLinkRules.AddressesOf(module)))
                .ToImmutableArray();
        }

        public DbOpsTrainKitItem? FirstWithRoom(DbOpsDevice module)
        {
            Guard.ThrowIf.Argument.IsNull(module, nameof(module));

            var kind = CabinetDeviceKind.For(module);

            // When the module has no cabinet kind, no port is tried and the result is null.
            return kind is null
                ? null
                : _host?.Connections()
                    .FirstOrDefault(port => kind.HangsOn(port) && HasRoom(port, OpsLinkRules.AddressesOf(module)));
        }

        private Boolean HasRoom(DbOpsTrainKitItem port, Int32 addresses)
        {
            // Capacity is computed with the shared address reserve; a port without a capacity
            // value never limits room.
            var capacity = port.AddressCapacity(_sharing.AddressReserve);

            // For example, with capacity 16, 10 addresses taken by modules and 4 by signals, a
            // 2-address module fits (16 <= 16) but a 3-address module does not.
            return !capacity.HasValue
                   || AddressesTaken(port) + _signalAddressesOn(port.TrainId) + addresses <= capacity.Value;
        }

        private Int32 AddressesTaken(DbOpsTrainKitItem port)
        {
            // Counts only the modules recorded for this port's TrainId that also have an upstream
            // connection on it.
            return ModuleSlots.HungOn(port, _sharing.Modules).Sum(OpsLinkRules.AddressesOf);
        }
    }
}
