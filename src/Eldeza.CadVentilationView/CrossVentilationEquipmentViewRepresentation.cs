/*
 * Draws a duct cross as three straight lines in the equipment's plane. InvalidateGraphicPartsInner
 * computes five points from the cross's lengths and branch angle, maps each through the
 * equipment's transformation and stores them in fields. WorldDrawInner later reads those fields to
 * draw the trunk and both branches. The fields are the only state the two overrides share, so a
 * draw shows whatever the last invalidation computed, and a draw before any invalidation joins
 * points at Position3D.Zero.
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
    internal sealed class CrossVentilationEquipmentViewRepresentation : VentilationEquipmentForCalculationsViewRepresentation<ICrossVentilationEquipment>
    {
        #region Fields
        /// <summary>
        /// All five points start at Position3D.Zero until they are assigned from the cross's data.
        /// </summary>
        private Position3D _firstTrunkPoint = Position3D.Zero;
        private Position3D _secondTrunkPoint = Position3D.Zero;
        private Position3D _firstBranchPoint = Position3D.Zero;
        private Position3D _secondBranchPoint = Position3D.Zero;
        /// <summary>
        /// The intersection point is drawn from, but it is left out of Points.
        /// </summary>
        private Position3D _intersectionPoint = Position3D.Zero;
        #endregion

        #region Constructors
        internal CrossVentilationEquipmentViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ICrossVentilationEquipment>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData) 
            : base(eventPublisher, dataCache, dwgViewData)
        {
            Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
            Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The trunk runs along the cross's X axis from its origin; the first branch leaves it at the
        /// intersection, turned by the branch angle, the second one a half turn further, where the
        /// cross's connection points lie.
        /// </summary>
        protected override void InvalidateGraphicPartsInner(GraphicController graphicController, ICrossVentilationEquipment equipment)
        {
            Guard.ThrowIf.Argument.IsNull(equipment, nameof(equipment));
            // The cast to Angle lets the branch angle be read in radians, as Math.Cos and Math.Sin
            // expect.
            var angle = ((Angle)equipment.BranchAngle).Radians;
            _firstTrunkPoint = equipment.Transformation.Transform(Position3D.Zero);
            _secondTrunkPoint = equipment.Transformation.Transform(new Position3D(equipment.TrunkLength.Meter, Meter.Zero, Meter.Zero));
            _intersectionPoint = equipment.Transformation.Transform(new Position3D(equipment.DistanceToIntersection.Meter, Meter.Zero, Meter.Zero));
            _firstBranchPoint = equipment.Transformation.Transform(new Position3D(equipment.DistanceToIntersection.Meter + equipment.BranchLength * Math.Cos(angle),
                equipment.BranchLength * Math.Sin(angle), Meter.Zero));
            // Negating both terms mirrors the first branch through the intersection. With
            // DistanceToIntersection 1 m, BranchLength 0.5 m and a 90° angle, the first branch
            // ends at local (1, 0.5, 0) and the second at (1, -0.5, 0). At 60° they end at (1.25,
            // 0.433, 0) and (0.75, -0.433, 0).
            _secondBranchPoint = equipment.Transformation.Transform(new Position3D(equipment.DistanceToIntersection.Meter + equipment.BranchLength * -Math.Cos(angle),
                equipment.BranchLength * -Math.Sin(angle), Meter.Zero));
            Points = [_firstTrunkPoint, _secondTrunkPoint, _firstBranchPoint, _secondBranchPoint];
        }

        protected override bool WorldDrawInner(IGiWorldDraw worldDraw, ICrossVentilationEquipment equipment)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
            // Each line uses the Z axis as its normal. Both branches start at the intersection
            // point, not at a trunk end.
            worldDraw.Geometry().Line(_firstTrunkPoint, _secondTrunkPoint, Vector3.ZAxis);
            worldDraw.Geometry().Line(_intersectionPoint, _firstBranchPoint, Vector3.ZAxis);
            worldDraw.Geometry().Line(_intersectionPoint, _secondBranchPoint, Vector3.ZAxis);
            return true;
        }
        #endregion
    }
}
