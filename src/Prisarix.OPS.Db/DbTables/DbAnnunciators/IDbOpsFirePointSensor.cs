/*
 * Declares a point fire sensor's type and extends IAddressDevice, so implementers also carry that
 * interface's members.
 */
using System.Collections.Immutable;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
namespace Prisarix.OPS.Db.DbTables.DbAnnunciators;

public interface IDbOpsFirePointSensor : IAddressDevice
{
  OpsFirePointSensorTypeEnum FirePointSensorType { get; set; }
}
