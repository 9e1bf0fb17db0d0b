/*
 * Pairs a device module with the id of its host port.
 */
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Modules;

public readonly record struct HungModule(DbOpsDevice Module, int HostPortId);
