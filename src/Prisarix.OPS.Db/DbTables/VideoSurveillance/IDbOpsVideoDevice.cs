/*
 * Declares a video device's type from OpsVideoDeviceTypeEnum.
 */
using Prisarix.OPS.Db.Enums;
namespace Prisarix.OPS.Db.DbTables.VideoSurveillance;

public interface IDbOpsVideoDevice
{
  OpsVideoDeviceTypeEnum VideoDeviceType { get; set; }
}
