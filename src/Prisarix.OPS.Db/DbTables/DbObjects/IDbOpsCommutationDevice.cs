/*
 * Declares a commutation device's type. Since UNSOLDER_BOX is 0, it is the default value.
 */
using Prisarix.OPS.Db.Enums;
namespace Prisarix.OPS.Db.DbTables.DbObjects;

public interface IDbOpsCommutationDevice
{
  OpsCommutationDeviceEnum DbCommutationDeviceType { get; set; }
}
