using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadVentilationView
{
    /// <summary>
    /// Duct bend drawn as one circular arc through three points. The middle point fixes the
    /// curvature and the arc's side.
    /// </summary>
    internal sealed class BendVentilationEquipmentViewRepresentation : VentilationEquipmentForCalculationsViewRepresentation<IDuctBendVentilationEquipment>
    {
        #region Fields
        /// <summary>
        /// Every point starts at Position3D.Zero, so an arc drawn before the points are assigned
        /// from the bend's data would pass three coinciding points.
        /// </summary>
        private Position3D _firstPoint = Position3D.Zero;
        private Position3D _secondPoint = Position3D.Zero;
        private Position3D _centerPoint = Position3D.Zero;
        private Position3D _middlePoint = Position3D.Zero;
        #endregion

        #region Constructors
        internal BendVentilationEquipmentViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IDuctBendVentilationEquipment>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData) 
            : base(eventPublisher, dataCache, dwgViewData)
        {
            Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
            Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The arc of the rounding radius starts at the bend's origin along its X axis and turns by
        /// the bend's angle, where the bend's connection points lie; the middle point halves the turn.
        /// </summary>
        protected override void InvalidateGraphicPartsInner(GraphicController graphicController, IDuctBendVentilationEquipment equipment)
        {
            Guard.ThrowIf.Argument.IsNull(equipment, nameof(equipment));
            var angle = ((Angle)equipment.Angle).Radians;
            _firstPoint = equipment.Transformation.Transform(Position3D.Zero);
            _middlePoint = equipment.Transformation.Transform(new Position3D(equipment.RoundingRadius * Math.Sin(angle / 2),
                equipment.RoundingRadius * (1 - Math.Cos(angle / 2)), Meter.Zero));
            _secondPoint = equipment.Transformation.Transform(new Position3D(equipment.RoundingRadius * Math.Sin(angle),
                equipment.RoundingRadius * (1 - Math.Cos(angle)), Meter.Zero));
            Points = [_firstPoint, _middlePoint, _secondPoint];
        }

        /// <summary>
        /// The middle point is passed second because CircularArc takes start, a point on the arc,
        /// then end.
        /// </summary>
        protected override bool WorldDrawInner(IGiWorldDraw worldDraw, IDuctBendVentilationEquipment equipment)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
            worldDraw.Geometry().CircularArc(_firstPoint, _middlePoint, _secondPoint, ArcType.Simple);
            // Returning true reports the geometry as fully drawn in world draw.
            return true;
        }
        #endregion
    }
}
