/*
 * Visitor with one method for each cabinet device type, each returning a covariant result.
 */
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

public interface ICabinetDeviceVisitor<out T>
{
    T Controller(DbOpsController device);

    T Module(DbOpsControlAndOperationDevice device);

    T IoModule(DbAsuIoModule device);

    T PowerSupply(DbOpsReservePowerSupply device);
}
