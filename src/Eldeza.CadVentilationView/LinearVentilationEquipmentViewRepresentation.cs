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
    /// <summary>
    /// Straight duct view. The two-point base class draws the line; this class places its two
    /// points from the duct's data.
    /// </summary>
    internal sealed class LinearVentilationEquipmentViewRepresentation : VentilationEquipmentWithTwoPointsViewRepresentation<ILinearVentilationEquipment>
    {
        public LinearVentilationEquipmentViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ILinearVentilationEquipment>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData) 
            : base(eventPublisher, dataCache, dwgViewData)
        {
            Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
            Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }

        /// <summary>
        /// The duct runs its length along its X axis from its origin, where its connection points lie.
        /// </summary>
        protected override void InvalidateGraphicPartsInner(GraphicController graphicController, ILinearVentilationEquipment equipment)
        {
            Guard.ThrowIf.Argument.IsNull(equipment, nameof(equipment));
            Points = [equipment.Transformation.Transform(Position3D.Zero),
                equipment.Transformation.Transform(new Position3D(equipment.Length.Meter, Meter.Zero, Meter.Zero))];
        }
    }
}
