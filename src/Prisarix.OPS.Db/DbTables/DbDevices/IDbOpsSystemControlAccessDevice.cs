/*
 * Declares the system control access device type and inherits the PoE members.
 */
using Prisarix.OPS.Db.Enums;
namespace Prisarix.OPS.Db.DbTables.DbDevices;

public interface IDbOpsSystemControlAccessDevice : IDbPoeSupportDevice
{
  OpsScaTypeEnum DbScaType { get; set; }
}
