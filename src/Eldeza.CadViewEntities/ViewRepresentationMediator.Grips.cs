using System.Linq;
using Eldeza.CadGeometryConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities
{
    public sealed partial class ViewRepresentationMediator
    {
        /// <summary>
        /// The grips go back to the representation without the projection, and the host's offset
        /// is scaled to meters and taken out of the camera rotation, as the draw's grip offsets are.
        /// </summary>
        public (ICustomGripData[] CustomGripDatas, SpaceVector Offset) ConvertGripDataParams(
            CustomGripDataMediator[] gripAppData,
            Prisarix.CadInterop.Objects.Primitives.CadVector3D offset)
        {
            Guard.ThrowIf.Argument.IsNull(gripAppData);

            var spaceOffset = offset.ToSpaceVector(1 / (double)GetDwgScale());

            return (UnapplyTransformation(gripAppData),
                _projectionTransformationService.InverseCameraRotation(in spaceOffset));
        }

        /// <summary>
        /// The candidate nearest the pick point on the display, both taken through the
        /// world-to-display matrix and compared in the ground plane.
        /// </summary>
        private static Position3D CalculateClosestOsnapPoint(
            in Position3D pickPoint,
            TransformationMatrixStruct worldToDisplay,
            Position3D[] osnapPoints)
        {
            var displayPickPoint = GetXOYProjection(worldToDisplay.Transform(in pickPoint));

            return osnapPoints.MinBy(point =>
                GetXOYProjection(worldToDisplay.Transform(in point)).DistanceTo(in displayPickPoint).Meter);
        }
    }
}
