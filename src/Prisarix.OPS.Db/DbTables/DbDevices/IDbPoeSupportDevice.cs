/*
 * Holds a read-only PoE flag and PoE power, inherited by five of the device interfaces shown here.
 */
namespace Prisarix.OPS.Db.DbTables.DbDevices;

public interface IDbPoeSupportDevice
{
  bool IsPoE { get; }

  double PoePower { get; }
}
