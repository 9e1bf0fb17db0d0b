/*
 * Base for graphic-symbol view representations. It supplies an identity built as a family id and
 * routes drawing, osnap, grip and invalidation calls to abstract hooks in subclasses. Culling
 * follows the bound instance's visibility filter for the current view. While culled, real-object
 * world drawing emits nothing and osnap and grip queries return empty results. GetBoundBox returns
 * GraphicSymbolBoundBox directly, so subclasses must keep it set. Erasing publishes a family erase
 * event unless the family is made by template.
 */
using Eldeza.EventBroker;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using AcGi = Eldeza.CadViewEntities.IGiWorldDraw;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Layers;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using IGiViewportDraw = Eldeza.CadViewEntities.IGiViewportDraw;

namespace Eldeza.CadViewDocuments
{
    public abstract class GraphicSymbolViewRepresentation<TData> : SpaceViewRepresentationWithCustomGrips<TData, ICustomGripData>, IGraphicSymbolViewRepresentation
        where TData : class, IGraphicSymbolData
    {
        private readonly IConcurrentEventPublisher _eventPublisher;

        protected GraphicSymbolViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<TData> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData) : base(eventPublisher, dataCache, dwgViewData)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
            Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));

            _eventPublisher = eventPublisher;
            // The data cache entry id is wrapped as a family id, so the representation is
            // identified by family rather than by product instance.
            Id = ProductInstanceOrFamilyId.CreateAsFamilyId(dataCache.Id);
        }

        public override ProductInstanceOrFamilyId Id { get; }

        public BoundProductInstanceId GetBoundProductInstanceId()
        {
            // Without a slice the result is the "no info" value rather than a bound id. Otherwise
            // it carries the nested instance data id.
            return DataCacheSlice == null
                ? BoundProductInstanceId.NoInfoAboutBoundInstance()
                : BoundProductInstanceId.Valid(new ProductInstanceId(DataCacheSlice.NestedInstanceData.Id));
        }

        public override bool ShouldCullByCustomFilter()
        {
            if (DataCacheSlice == null)
            {
                return false;
            }

            // Missing bound-instance or visibility data makes the chain yield null. The comparison
            // with true then turns null into false, so the symbol is not culled.
            var visibilityData = DataCacheSlice.BoundInstanceData.GetData()?.ProductInstanceVisibilityData.GetData();
            return visibilityData?.IsFilteredOn(new ViewId(DwgViewDataEntry.Id)) == true;
        }

        protected BoundingBox3D GraphicSymbolBoundBox { get; set; }
        
        protected override Layer DefaultLayer => Layer.GraphicSymbol;

        protected sealed override void InvalidateGraphicPartsImpl(GraphicController graphicController)
        {
            // Without a slice the graphic parts are left untouched, so InvalidateGraphicPartsInner
            // always runs with a slice present.
            if (DataCacheSlice == null)
            {
                return;
            }
            InvalidateGraphicPartsInner(graphicController);
        }

        protected abstract void DrawGraphicSymbol(AcGi worldDraw, EntityController entityController);

        protected abstract void InvalidateGraphicPartsInner(GraphicController graphicController);
        
        public override void PreErase(bool erasing)
        {
            // Called with false, nothing is published.
            if (!erasing)
            {
                return;
            }

            if (FamilyByTemplateIdProvider.IsFamilyByTemplate(Id.GetFamilyId()))
            {
                return;
            }

            // The event is published under the base EraseEventArgs type, while the payload is the
            // family-specific EraseFamilyEventArgs.
            _eventPublisher.Publish(typeof(EraseEventArgs), new EraseFamilyEventArgs(Id.GetFamilyId()));
        }

        public override BoundingBox3D GetBoundBox()
        {
            return GraphicSymbolBoundBox;
        }

        public override Position3D[] SubGetOsnapPoints(EntityController entityController, OsnapMode osnapMode,
            GsMarker gsSelectionMark, Position3D pickPoint, Position3D lastPoint, in TransformationMatrixStruct worldToDisplayTransformation)
        {
            // A culled symbol offers no snap points. Otherwise the subclass list is copied into a
            // new array.
            return ShouldCullByCustomFilter()
                ? Array.Empty<Position3D>()
                : GetGraphicSymbolOsnapPoints(entityController, osnapMode, gsSelectionMark, pickPoint, lastPoint, worldToDisplayTransformation).ToArray();
        }
        
        protected override void InvalidateCadPartsImpl(CadController cadController)
        {
            InvalidateCadPartsInner(cadController);
        }

        protected override bool WorldDraw(AcGi worldDraw, EntityController entityController, GripOffsetsProvider<ICustomGripData> gripOffsetsProvider, EntityDrawContext drawContext)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

            // Culling applies only when drawing a real object; other draw contexts still draw the
            // symbol. Every path returns true.
            if (drawContext.IsRealObject() && ShouldCullByCustomFilter())
            {
                return true;
            }

            if (gripOffsetsProvider.IsEmpty())
            {
                DrawGraphicSymbol(worldDraw, entityController);
                return true;
            }

            // When grip offsets are present, the subclass draws the symbol with shifted grips
            // instead of the plain drawing.
            TryDrawGraphicSymbolWithShiftedGrips(worldDraw, entityController, gripOffsetsProvider);
            return true;
        }

        protected abstract void TryDrawGraphicSymbolWithShiftedGrips(AcGi worldDraw, EntityController entityController, GripOffsetsProvider<ICustomGripData> gripOffsetsProvider);

        protected override void ViewportDraw(IGiViewportDraw viewportDraw, EntityController entityController, GripOffsetsProvider<ICustomGripData> gripOffsetsProvider, EntityDrawContext drawContext)
        {
            Guard.ThrowIf.Argument.IsNull(viewportDraw, nameof(viewportDraw));

            // With grip offsets present, viewport drawing is skipped entirely and only the world
            // draw output appears.
            if (gripOffsetsProvider.IsEmpty())
            {
                ViewportDraw(viewportDraw, entityController, drawContext);
            }
        }

        protected override IEnumerable<ICustomGripData> GetCustomGripPoints(EntityController entityController, in TransformationMatrixStruct ownerTransformation)
        {
            // A culled symbol exposes no grips, matching its empty osnap list.
            return ShouldCullByCustomFilter()
                ? Array.Empty<ICustomGripData>()
                : GetGraphicSymbolGripPoints(entityController, ownerTransformation);
        }

        protected abstract IReadOnlyList<Position3D> GetGraphicSymbolOsnapPoints(EntityController entityController, OsnapMode osnapMode, GsMarker gsSelectionMark, Position3D pickPoint, Position3D lastPoint, in TransformationMatrixStruct worldToDisplayTransformation);

        /// <summary>
        /// The default does nothing. Subclasses override it only when they have CAD parts to
        /// invalidate.
        /// </summary>
        protected virtual void InvalidateCadPartsInner(CadController cadController)
        {
        }

        protected abstract IEnumerable<ICustomGripData> GetGraphicSymbolGripPoints(EntityController entityController, TransformationMatrix ownerTransformation);

        public override DrawableAttributes SubSetAttributes()
        {
            // CanSnap is the only attribute reported.
            return DrawableAttributes.CanSnap;
        }
    }
}
