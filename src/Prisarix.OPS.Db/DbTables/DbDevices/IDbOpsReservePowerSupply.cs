/*
 * Declares the kind of reserve power supply and a read-only flag for showing the battery count.
 */
namespace Prisarix.OPS.Db.DbTables.DbDevices;

public interface IDbOpsReservePowerSupply
{
  DbOpsReservePowerSupplyType DeviceType { get; set; }

  bool IsShowBatteryCount { get; }
}
