/*
 * Draws a space grip as three short lines along its local X, Y and Z axes, crossing at the grip's
 * origin, and reports a cube-shaped bounding box sized by the grip's GripSize. The lines are drawn
 * inside the grip's own transform, so they follow its rotation and position. The box is built from
 * the translation alone. The constructor forwards its three data sources to the base class.
 */
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments
{
    public sealed class VolumeGripViewRepresentation : SpaceFamilyViewRepresentationBase<ISpaceGrip>
    {
        internal VolumeGripViewRepresentation(
            IConcurrentEventPublisher eventPublisher,
            IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceGrip>> gripDataModel,
            IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
            : base(eventPublisher, gripDataModel, dwgViewData)
        {
            // These null checks run only after the base constructor has already received the same
            // arguments.
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
            Guard.ThrowIf.Argument.IsNull(gripDataModel, nameof(gripDataModel));
        }

        /// <summary>
        /// Each call draws the three lines through the grip's local origin. The Z line uses the X
        /// axis as its normal, which is perpendicular to it, just as the Z axis is perpendicular to
        /// the X and Y lines.
        /// </summary>
        protected override bool WorldDrawImpl(IGiWorldDraw worldDraw, EntityController entityController,
            EntityDrawContext drawContext, ISpaceGrip data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

            // The grip lines are drawn in the grip's local frame. Disposing the scope restores the
            // previous model transform.
            using var _ = worldDraw.Geometry().UsingModelTransform((TransformationMatrixStruct)data.Transformation);

            // GripSize is half the length of each line: a 0.1 m grip gives lines from -0.1 m to
            // 0.1 m, so 0.2 m long.
            var gripSize = data.GripSize;

            // draw X axis grip lines
            worldDraw.Geometry().Polyline(
                new Position3D[]
                {
                    new(-gripSize.Meter, Meter.Zero, Meter.Zero),
                    new(gripSize.Meter, Meter.Zero, Meter.Zero),
                },
                normal: Vector3.ZAxis);

            // draw Y axis grip lines
            worldDraw.Geometry().Polyline(
                new Position3D[]
                {
                    new(Meter.Zero, -gripSize.Meter, Meter.Zero),
                    new(Meter.Zero, gripSize.Meter, Meter.Zero),
                },
                normal: Vector3.ZAxis);

            // draw Z axis grip lines
            worldDraw.Geometry().Polyline(
                new Position3D[]
                {
                    new(Meter.Zero, Meter.Zero, -gripSize.Meter),
                    new(Meter.Zero, Meter.Zero, gripSize.Meter),
                },
                normal: Vector3.XAxis);

            // Apart from the null-argument exceptions, the draw always reports success.
            return true;
        }

        protected override BoundingBox3D GetBoundBoxImpl(ISpaceGrip data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            // The box is a cube around the grip's translation sized by GripSize, which matches the
            // extent of the three axis lines.
            return CubeBoundingBox3DFactory.CreateCubeBoundingBox(
                data.Transformation.Translation,
                data.GripSize);
        }
    }
}
