/*
 * Relates plug-in modules to the ports of the device that hosts them. The helpers tell whether any
 * child kind can hang on a device's ports, which ports and free connectors a module has once it is
 * placed on a given host port, and which recorded modules really sit on a port. The last two
 * helpers both test placement through UpstreamOf.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Common;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Modules
{
    public static partial class ModuleSlots
    {
        public static Boolean TakesModules(IDbObject? device, CabinetDeviceKind kind)
        {
            Guard.ThrowIf.Argument.IsNull(kind, nameof(kind));

            var ports = device?.Connections() ?? ImmutableArray<DbOpsTrainKitItem>.Empty;

            // A null device has no ports, so the result is false; otherwise it is true as soon as
            // one child kind hangs on one port.
            return kind.Children.Any(child => ports.Any(child.HangsOn));
        }

        /// <summary>The module's ports and its free connectors, as far as its circuits run</summary>
        public static ModulePorts PortsOf(DbOpsDevice? module, IDbObject? host, Int32 hostPortId)
        {
            if (module is null)
            {
                // With no module there is nothing to host or expose, so every part is empty.
                return new ModulePorts(
                    null,
                    ImmutableArray<DbOpsTrainKitItem>.Empty,
                    ImmutableArray<Connector>.Empty);
            }

            // The host port must carry the requested TrainId and also give the module an upstream
            // connection; otherwise hosting stays null, as it does for a null host.
            var hosting = host?.Connections()
                .FirstOrDefault(port => port.TrainId == hostPortId && UpstreamOf(module, port) is not null);

            var started = hosting is null ? null : UpstreamOf(module, hosting);

            // Falls back to all of the module's connections when it has no cabinet kind or the
            // kind returns no ports.
            var ports = CabinetDeviceKind.For(module)
                ?.PortsHangingBy(module, started)
                ?? module.Connections();

            return new ModulePorts(hosting, ports, Connector.Of(module, ports, started));
        }

        /// <summary>The modules hanging on a port</summary>
        internal static ImmutableArray<DbOpsDevice> HungOn(
            DbOpsTrainKitItem port,
            ImmutableArray<HungModule> modules)
        {
            Guard.ThrowIf.Argument.IsNull(port, nameof(port));

            // Matching the TrainId alone is not enough: entries with a null module are dropped,
            // and each remaining module must still have an upstream connection on the port.
            return modules.Where(other => other.HostPortId == port.TrainId)
                .Select(other => other.Module)!
                .OfType<DbOpsDevice>()
                .Where(other => UpstreamOf(other, port) is not null)
                .ToImmutableArray();
        }
    }
}
