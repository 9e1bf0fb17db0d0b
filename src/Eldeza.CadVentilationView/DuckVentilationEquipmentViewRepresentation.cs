/*
 * Draws this equipment as a three-segment polyline through four stored points. WorldDrawInner
 * reads the points from fields on every draw, while the data cache, view data and event publisher
 * are handed to the calculation view base.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadVentilationView
{
    internal sealed class DuckVentilationEquipmentViewRepresentation : VentilationEquipmentForCalculationsViewRepresentation<IDuckVentilationEquipment>
    {
        #region Fields
        /// <summary>
        /// The four fields start at Position3D.Zero and are read in order: first to second, second
        /// to third, third to fourth.
        /// </summary>
        private Position3D _firstPoint = Position3D.Zero;
        private Position3D _secondPoint = Position3D.Zero;
        private Position3D _thirdPoint = Position3D.Zero;
        private Position3D _fourthPoint = Position3D.Zero;
        #endregion

        #region Constructors
        public DuckVentilationEquipmentViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IDuckVentilationEquipment>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData) 
            : base(eventPublisher, dataCache, dwgViewData)
        {
            Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
            Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
        #endregion

        #region Overrides
        protected override bool WorldDrawInner(IGiWorldDraw worldDraw, IDuckVentilationEquipment equipment)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
            // The segments share their end points, so the three lines form one open chain, with
            // the Z axis as each line's normal.
            worldDraw.Geometry().Line(_firstPoint, _secondPoint, Vector3.ZAxis);
            worldDraw.Geometry().Line(_secondPoint, _thirdPoint, Vector3.ZAxis);
            worldDraw.Geometry().Line(_thirdPoint, _fourthPoint, Vector3.ZAxis);
            return true;
        }
        #endregion
    }
}
