/*
 * A visibility filter used on DbOpsVideoDevice.DbOtherDeviceType. It shows the property only when
 * the given video device, which must not be null, has type OTHER.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.OPS.Db.DbTables.VideoSurveillance.PropertyVisible
{
    public partial class PropertyVisible
    {
        public sealed class VideoDeviceTypeIsOther : IFilterPropertyProvider
        {
            private readonly IDbOpsVideoDevice _device;

            public VideoDeviceTypeIsOther(IDbOpsVideoDevice device)
            {
                Guard.ThrowIf.Argument.IsNull(device, nameof(device));

                _device = device;
            }

            public bool Visible => _device.VideoDeviceType == OpsVideoDeviceTypeEnum.OTHER;
        }
    }
}
