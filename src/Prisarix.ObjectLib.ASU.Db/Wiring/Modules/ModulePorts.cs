/*
 * Holds one host port together with its immutable lists of port items and connectors.
 */
using System.Collections.Immutable;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Modules;

public readonly record struct ModulePorts(
    DbOpsTrainKitItem               HostPort,
    ImmutableArray<DbOpsTrainKitItem> Ports,
    ImmutableArray<Connector>       Connectors
       );
