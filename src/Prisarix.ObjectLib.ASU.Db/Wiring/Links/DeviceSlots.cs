using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Common;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.Enums;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Links
{
    /// <summary>
    /// The slots of a device: its wired ports with a series or parallel flow link.
    /// </summary>
    public static class DeviceSlots
    {
        /// <summary>The slots of a device</summary>
        public static ImmutableArray<DbOpsTrainKitItem> Of(IDbObject? device)
        {
            return (device?.Connections() ?? ImmutableArray<DbOpsTrainKitItem>.Empty)
                .Where(connection => connection.TrainId > 0
                                     && connection.DeviceLink() is OpsLinkTypeEnum.series or OpsLinkTypeEnum.parallelFlow)
                .ToImmutableArray();
        }

        /// <summary>
        /// Whether two ports wire together.
        /// </summary>
        public static Boolean Pair(DbOpsTrainKitItem first, DbOpsTrainKitItem second)
        {
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));

            // The check runs from the first port, so the order of the arguments is kept.
            return first.Takes(second);
        }

        /// <summary>
        /// Only a parallel flow slot takes a single link; series slots give false.
        /// </summary>
        public static Boolean TakesOneLink(DbOpsTrainKitItem slot)
        {
            Guard.ThrowIf.Argument.IsNull(slot, nameof(slot));

            return slot.DeviceLink() == OpsLinkTypeEnum.parallelFlow;
        }
    }
}
