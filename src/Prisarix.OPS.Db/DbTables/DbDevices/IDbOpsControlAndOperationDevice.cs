/*
 * Declares the control and operation device type and inherits the PoE members from
 * IDbPoeSupportDevice.
 */
using Prisarix.OPS.Db.Enums;
namespace Prisarix.OPS.Db.DbTables.DbDevices;

public interface IDbOpsControlAndOperationDevice : IDbPoeSupportDevice
{
  OpsControlAndOperationDeviceTypeEnum DbControlAndOperationDeviceType { get; set; }
}
