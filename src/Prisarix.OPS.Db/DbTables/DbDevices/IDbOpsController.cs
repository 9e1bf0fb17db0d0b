/*
 * Declares a controller's type, taken from the OpsControllerTypeEnum values.
 */
using Prisarix.OPS.Db.Enums;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.DbTables.DbDevices;

public interface IDbOpsController
{
  OpsControllerTypeEnum DbControllerType { get; set; }
}
