/*
 * Declares a security camera's type from OpsCameraTypeEnum and inherits the PoE members.
 */
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
namespace Prisarix.OPS.Db.DbTables.VideoSurveillance;

public interface IDbOpsSecurityCamera : IDbPoeSupportDevice
{
  OpsCameraTypeEnum CameraType { get; set; }
}
