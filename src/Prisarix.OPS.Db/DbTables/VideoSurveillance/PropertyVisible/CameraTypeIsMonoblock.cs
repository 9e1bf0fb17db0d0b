/*
 * A visibility filter nested in PropertyVisible. It shows a property only when the given security
 * camera, which must not be null, has the MONOBLOCK camera type.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.OPS.Db.DbTables.VideoSurveillance.PropertyVisible
{
    public partial class PropertyVisible
    {
        public sealed class CameraTypeIsMonoblock : IFilterPropertyProvider
        {
            private readonly IDbOpsSecurityCamera _camera;

            public CameraTypeIsMonoblock(IDbOpsSecurityCamera camera)
            {
                Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));
                _camera = camera;
            }

            public bool Visible => _camera.CameraType == OpsCameraTypeEnum.MONOBLOCK;
        }
    }
}
