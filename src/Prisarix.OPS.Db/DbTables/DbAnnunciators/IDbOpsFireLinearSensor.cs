/*
 * Declares a linear fire sensor's type from OpsFireLinearSensorTypeEnum.
 */
using Prisarix.OPS.Db.Enums;
namespace Prisarix.OPS.Db.DbTables.DbAnnunciators;

public interface IDbOpsFireLinearSensor
{
  OpsFireLinearSensorTypeEnum FireSensorType { get; set; }
}
