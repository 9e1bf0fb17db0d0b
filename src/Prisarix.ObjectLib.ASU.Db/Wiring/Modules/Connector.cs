/*
 * Builds the connectors of a device: its connections minus the given ports, each paired with a
 * positional label and flagged when it equals the upstream item.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Modules;

public readonly record struct Connector(
    DbOpsTrainKitItem Connection,
    string            Label,
    bool              IsOnHost
       )
{
    public static ImmutableArray<Connector> Of(IDbObject device, ImmutableArray<DbOpsTrainKitItem> ports,
                                               DbOpsTrainKitItem upstream)
    {
        // A null device yields an empty array, and therefore no connectors.
        var connectionKeys = device?.Connections()
                                   .Where(connection => !ports.Any(port => port == connection))
                                   .ToImmutableArray()
                             ?? ImmutableArray<DbOpsTrainKitItem>.Empty;

        var labels = PortLabels.Of(connectionKeys);

        // The i-th remaining connection takes labels[i], so the labels must cover every filtered
        // connection.
        return connectionKeys
              .Select((connection, i) => new Connector(connection, labels[i], connection == upstream))
              .ToImmutableArray();
    }
}
