/*
 * Declares an executive device's type and a read-only flag for whether it can be passive, and
 * inherits the PoE members.
 */
using Prisarix.OPS.Db.Enums;
namespace Prisarix.OPS.Db.DbTables.DbDevices;

public interface IDbOpsExecutiveDevice : IDbPoeSupportDevice
{
  OpsExecutiveDeviceTypeEnum ExecDevType { get; set; }
  bool CanBePassive { get; }
}
