/*
 * Draws a duct tee as two straight lines. InvalidateGraphicPartsInner computes four points from
 * the tee's trunk length, intersection distance, branch length and branch angle, maps them through
 * the equipment's transformation and keeps them in fields. WorldDrawInner reads those fields to
 * draw the trunk and the branch. A draw before any invalidation joins points at Position3D.Zero.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadVentilationView
{
    internal sealed class TeeVentilationEquipmentViewRepresentation : VentilationEquipmentForCalculationsViewRepresentation<ITeeVentilationEquipment>
    {
        #region Fields
        /// <summary>
        /// All four points start at Position3D.Zero until they are assigned from the tee's data.
        /// </summary>
        private Position3D _firstTrunkPoint = Position3D.Zero;
        private Position3D _secondTrunkPoint = Position3D.Zero;
        private Position3D _branchPoint = Position3D.Zero;
        /// <summary>
        /// Used only as the branch's start in WorldDrawInner; it is not one of the Points.
        /// </summary>
        private Position3D _intersectionPoint = Position3D.Zero;
        #endregion

        #region Constructors
        public TeeVentilationEquipmentViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ITeeVentilationEquipment>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData) 
            : base(eventPublisher, dataCache, dwgViewData)
        {
            Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
            Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The trunk runs along the tee's X axis from its origin; the branch leaves it at the
        /// intersection, turned by the branch angle, where the tee's connection points lie.
        /// </summary>
        protected override void InvalidateGraphicPartsInner(GraphicController graphicController, ITeeVentilationEquipment equipment)
        {
            Guard.ThrowIf.Argument.IsNull(equipment, nameof(equipment));
            // The cast to Angle lets the branch angle be read in radians, as Math.Cos and Math.Sin
            // expect.
            var angle = ((Angle)equipment.BranchAngle).Radians;
            _firstTrunkPoint = equipment.Transformation.Transform(Position3D.Zero);
            _secondTrunkPoint = equipment.Transformation.Transform(new Position3D(equipment.TrunkLength.Meter, Meter.Zero, Meter.Zero));
            _intersectionPoint = equipment.Transformation.Transform(new Position3D(equipment.DistanceToIntersection.Meter, Meter.Zero, Meter.Zero));
            // The branch end is the intersection plus the branch rotated by the angle. With
            // DistanceToIntersection 2 m, BranchLength 0.5 m and 30°, it lands at local (2.433,
            // 0.25, 0). At 90° it lands at (2, 0.5, 0), square to the trunk.
            _branchPoint = equipment.Transformation.Transform(new Position3D(equipment.DistanceToIntersection.Meter + equipment.BranchLength * Math.Cos(angle),
                equipment.BranchLength * Math.Sin(angle), Meter.Zero));
            // Points holds the two trunk ends and then the branch end, in that order.
            Points = [_firstTrunkPoint, _secondTrunkPoint, _branchPoint];
        }

        protected override bool WorldDrawInner(IGiWorldDraw worldDraw, ITeeVentilationEquipment equipment)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
            // The trunk is drawn end to end, and the branch starts from the intersection; both
            // lines use the Z axis as their normal.
            worldDraw.Geometry().Line(_firstTrunkPoint, _secondTrunkPoint, Vector3.ZAxis);
            worldDraw.Geometry().Line(_intersectionPoint, _branchPoint, Vector3.ZAxis);
            return true;
        }
        #endregion
    }
}
