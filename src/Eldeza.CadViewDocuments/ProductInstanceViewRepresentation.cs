/*
 * Builds the drawable view of one product instance in one drawing view by composing the nested
 * representations held in a ViewRepresentationStorage. These are drawable family containers and
 * nested product instances keyed by GsMarker. InvalidateGraphicPartsImpl rebuilds the storage from
 * the current data slice, invalidates the children and then caches a draw state of detail-level
 * flag, view-filter flag and bounding box. Culling, bound-box and detail-level queries read that
 * cached state. Drawing, grips, DWG reading and writing, and the lookups each take a storage
 * snapshot and release it through using. GsMarker queries walk the nesting tree depth-first with
 * an explicit stack, and layer changes are published as events rather than applied here.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.DrawReplacement;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Editor.Basic.Events.Layers;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Extensions;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using IGiViewportDraw = Eldeza.CadViewEntities.IGiViewportDraw;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// Represents a base class for a product instance view representation, allowing the inheritance and extension
    /// of <see cref="SpaceViewRepresentationWithCustomGrips{IProductInstanceData, ICustomGripData}"/>, while
    /// providing additional functionality for grip customization, views, and geometry operations.
    /// </summary>
    public abstract partial class ProductInstanceViewRepresentation
        : SpaceViewRepresentationWithCustomGrips<IProductInstanceData, ICustomGripData>,
            IComposedViewRepresentation,
            IViewRepresentationWithOverridableLayer
    {
        /// <summary>
        /// Holds the nested representations; every read goes through AcquireSnapshot, and
        /// Invalidate rebuilds the contents from a data slice before a snapshot is taken.
        /// </summary>
        private readonly ViewRepresentationStorage _viewRepresentationStorage;
        /// <summary>
        /// Publishes the erase and layer-change events raised by this representation.
        /// </summary>
        private readonly Eldeza.EventBroker.IConcurrentEventPublisher _eventPublisher;

        /// <summary>
        /// Looks up overridden and user-defined layer names, keyed by product instance id and view
        /// id.
        /// </summary>
        private readonly IConcurrentProductInstanceLayerProvider _productInstanceLayerProvider;
        /// <summary>
        /// Supplies joint element grip positions for a data slice; used only by
        /// GetJointElementCustomGrips.
        /// </summary>
        private readonly IConcurrentJointElementGripsProvider _jointElementGripsProvider;
        private readonly IReadOnlyList<IAdditionalOsnapPointsProvider> _additionalOsnapPointsProviders;

        /// <summary>
        /// Cached result of the last InvalidateGraphicPartsImpl. It is null before the first
        /// invalidation or after one that found no data slice, and then culling reports false,
        /// detail levels false and the bound box None. The record is replaced as a whole, so its
        /// three values are always read from the same invalidation.
        /// </summary>
        private volatile ProductInstanceDrawState? _drawState;
        
        /// <summary>
        /// Every reference argument is guarded. The layer and joint grip providers come from
        /// creationContext, and the storage is built from the same factory, context, data entries
        /// and marker factory.
        /// </summary>
        protected ProductInstanceViewRepresentation(
            Eldeza.EventBroker.IConcurrentEventPublisher eventPublisher,
            RepresentationCreationContext creationContext,
            IConcurrentRepresentationFactory representationFactory,
            IProductInstanceExplorer productInstanceExplorer,
            IDataCacheEntry<IProductInstanceData> productInstanceData,
            IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> dwgViewData,
            IConcurrentGsMarkerFactory gsMarkerFactory,
            IReadOnlyList<IAdditionalOsnapPointsProvider> additionalOsnapPointsProviders)
                : base(eventPublisher, productInstanceData, dwgViewData)
        {
            // These guards run only after the base constructor has already received
            // eventPublisher, productInstanceData and dwgViewData.
            Guard.ThrowIf.Argument.IsNull(creationContext);
            Guard.ThrowIf.Argument.IsNull(productInstanceExplorer);
            Guard.ThrowIf.Argument.IsNull(gsMarkerFactory);
            Guard.ThrowIf.Argument.IsNull(additionalOsnapPointsProviders);
            Guard.ThrowIf.Argument.IsNull(eventPublisher);
            Guard.ThrowIf.Argument.IsNull(representationFactory);
            Guard.ThrowIf.Argument.IsNull(productInstanceData);
            Guard.ThrowIf.Argument.IsNull(dwgViewData);
            
            ProductInstanceExplorer = productInstanceExplorer;
            ProductInstanceData = productInstanceData;
            // Reads the ProductInstanceData property, so it must stay after the assignment above;
            // the id is the data entry's id wrapped as a product instance id.
            Id = ProductInstanceOrFamilyId.CreateAsProductInstanceId(ProductInstanceData.Id);

            _eventPublisher = eventPublisher;
            _productInstanceLayerProvider = creationContext.ProductInstanceLayerProvider;
            _jointElementGripsProvider = creationContext.JointElementGripsProvider;
            _additionalOsnapPointsProviders = additionalOsnapPointsProviders;
               
            // Created last, after all guards have passed, so a rejected argument never leaves a
            // half-built storage.
            _viewRepresentationStorage = new ViewRepresentationStorage(
                representationFactory,
                creationContext,
                dwgViewData,
                productInstanceData,
                gsMarkerFactory);
        }

        /// <summary>
        /// Gets the unique identifier for the product instance view representation, which is generated as a
        /// product instance identifier based on the encapsulated product instance data.
        /// </summary>
        public override ProductInstanceOrFamilyId Id { get; }

        public IProductInstanceExplorer ProductInstanceExplorer { get; }
        public IDataCacheEntry<IProductInstanceData> ProductInstanceData { get; }

        /// <summary>
        /// Before any graphic invalidation, or when the last one found no data, there is no draw
        /// state and nothing is culled.
        /// </summary>
        public override bool ShouldCullByCustomFilter()
        {
            return _drawState?.IsFiltered ?? false;
        }

        public override bool HasGraphicDetailLevels => _drawState?.HasGraphicDetailLevels ?? false;
        /// <summary>
        /// A filtered instance registers nothing. Otherwise the collector is given this instance's
        /// Transformation so children register their detail levels in this instance's frame.
        /// </summary>
        public override void ConfigureGraphicDetailLevels(GraphicDetailsInformationCollector collector)
        {
            if (ShouldCullByCustomFilter())
            {
                return;
            }
            
            var subTreeCollector = collector.PushTransformationMatrix(Transformation);
            using var representationsRef = _viewRepresentationStorage.AcquireSnapshot();
            foreach (var representation in representationsRef.AllRepresentations)
            {
                representation.ConfigureGraphicDetailLevels(subTreeCollector);
            }
        }

        /// <summary>
        /// Does nothing when erasing is false. The event is published under the base EraseEventArgs
        /// type key while carrying the product-instance-specific args.
        /// </summary>
        public override void PreErase(bool erasing)
        {
            if (!erasing)
            {
                return;
            }
            
            _eventPublisher.Publish(
                typeof(Eldeza.Editor.Basic.Events.Erasing.EraseEventArgs), 
                new Eldeza.Editor.Basic.Events.Erasing.EraseProductInstanceEventArgs(Id.GetProductInstanceId()));
        }
        
        /// <summary>
        /// Null when the provider reports no override for this instance, view and projection.
        /// </summary>
        protected override string? OverridingLayerName
        {
            get
            {
                return TryGetOverridingLayerName(out var layerName) ? layerName : null;
            }
        }
        
        /// <summary>
        /// The override depends on the current show projection as well as the view, so the same
        /// instance can resolve different names when the projection changes.
        /// </summary>
        public bool TryGetOverridingLayerName([MaybeNullWhen(false)] out string layerName)
        { 
            return _productInstanceLayerProvider.TryGetOverridenLayerName(
                Id.GetProductInstanceId(),
                new ViewId(DwgViewDataEntry.Id),
                GetShowProjection(),
                out layerName);
        }

        /// <summary>
        /// Unlike the override lookup, this one is keyed only by instance and view, with no
        /// projection.
        /// </summary>
        public bool TryGetUserDefinedLayerName([MaybeNullWhen(false)] out string layerName)
        { 
            return _productInstanceLayerProvider.TryGetUserDefinedLayerName(
                Id.GetProductInstanceId(),
                new ViewId(DwgViewDataEntry.Id),
                out layerName);
        }
        
        /// <summary>
        /// Stores nothing itself; it only publishes the new layer name for this instance in this
        /// view.
        /// </summary>
        public void OnSetLayer(string layerName)
        {
            Guard.ThrowIf.Argument.IsNull(layerName);

            var viewId = new ViewId(DwgViewDataEntry.Id);
            var eventData = new ProductInstanceLayerChangedEventArgs(Id.GetProductInstanceId(), viewId, layerName);
            _eventPublisher.Publish(typeof(ProductInstanceLayerChangedEventArgs), eventData);
        }

        /// <summary>
        /// Goes through the visible nested representations, so an instance hidden by the custom
        /// filter invalidates no child layers.
        /// </summary>
        protected override void InvalidateLayersInner(LayersController layersController)
        {
            foreach (var viewRepresentation in GetVisibleNestedViewRepresentations())
            {
                viewRepresentation.InvalidateLayers(layersController);
            }
        }

        protected override bool ShouldCullByLayerStateInner(LayerRenderKind layerRenderKind)
        {
            // Only a layer that must add nothing to the view is culled, and only when the id has an empty context.
            return layerRenderKind is LayerRenderKind.NotRenderable && Id.IsContextEmpty();
        }
        
        /// <summary>
        /// The data slice is read once into a local, so the null check and the draw see the same
        /// value. With no slice the method returns true without drawing anything.
        /// </summary>
        protected override bool WorldDraw(
            IGiWorldDraw worldDraw,
            EntityController entityController,
            GripOffsetsProvider<ICustomGripData> gripOffsetsProvider,
            EntityDrawContext drawContext)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw);

            var productInstanceDataModel = DataCacheSlice;
            if (productInstanceDataModel is null)
            {
                return true;
            }

            return WorldDraw(
                worldDraw,
                entityController,
                productInstanceDataModel,
                drawContext,
                gripOffsetsProvider);
        }
        
        /// <summary>
        /// Same pattern as WorldDraw: with no data slice nothing is drawn.
        /// </summary>
        protected override void ViewportDraw(
            IGiViewportDraw viewportDraw,
            EntityController entityController,
            GripOffsetsProvider<ICustomGripData> gripOffsetsProvider,
            EntityDrawContext drawContext)
        {
            Guard.ThrowIf.Argument.IsNull(viewportDraw);

            var productInstanceDataModel = DataCacheSlice;
            if (productInstanceDataModel is null)
            {
                return;
            }

            ViewportDraw(
                viewportDraw,
                entityController,
                productInstanceDataModel,
                drawContext,
                gripOffsetsProvider);
        }

        /// <summary>
        /// Gives the data slice's own transformation; with no slice it yields null and false.
        /// </summary>
        protected override bool TryGetTransformation([MaybeNullWhen(false)] out TransformationMatrix transformation)
        {
            if (DataCacheSlice is { } productInstanceData)
            {
                transformation = productInstanceData.Transformation;
                return true;
            }

            transformation = null;
            return false;
        }

        /// <summary>
        /// Cached by InvalidateGraphicPartsImpl; None until then or while no data slice exists.
        /// </summary>
        public override BoundingBox3D GetBoundBox()
        {
            return _drawState?.BoundingBox ?? BoundingBox3D.None;
        }

        /// <summary>
        /// A view-filtered instance contributes no extent. Otherwise the result is the union of
        /// every child's non-empty box, each moved by the instance transformation. For example, a
        /// child box (0,0,0)-(1,1,1) under a translation of (10,0,0) is added as (10,0,0)-(11,1,1).
        /// </summary>
        private static BoundingBox3D ComputeBoundBox(
            IProductInstanceData data,
            bool isFiltered,
            RepresentationsSnapshot.Ref representationsRef)
        {
            if (isFiltered)
            {
                return BoundingBox3D.None;
            }

            var subRepresentationsBoundingBox = BoundingBox3D.None;
            // The enumerator already skips children whose box is None, so empty children never
            // widen the union.
            foreach (var boundingBox in GetSubRepresentationsBoundingBoxes(representationsRef))
            {
                var transformedBoundBox = boundingBox.TransformBy(data.Transformation);
                subRepresentationsBoundingBox = subRepresentationsBoundingBox.AddBoundingBox(transformedBoundBox);
            }
            return subRepresentationsBoundingBox;
        }
        
        /// <summary>
        /// Reads the data entry directly rather than DataCacheSlice and checks only this instance's
        /// own drawable families, not those of nested instances; it gives false when the entry has
        /// no data.
        /// </summary>
        public bool ContainsDrawableFamily<TDrawableFacade>() where TDrawableFacade : class, IDrawable
        {
            if (!ProductInstanceData.TryGetData(out var data))
            {
                return false;
            }

            foreach (var drawableFamilyData in data.DrawableFamiliesData.ToReadOnly())
            {
                if (drawableFamilyData.IsEntryOfDrawableFamilyData<TDrawableFacade>())
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// When culled, an empty enumerable is returned without touching the storage. Otherwise the
        /// acquired snapshot is handed to the enumerable rather than released here.
        /// </summary>
        public NestedRepresentationsEnumerable GetVisibleNestedViewRepresentations()
        {
            if (ShouldCullByCustomFilter())
            {
                return NestedRepresentationsEnumerable.Empty();    
            }
            return new NestedRepresentationsEnumerable(_viewRepresentationStorage.AcquireSnapshot());
        }

        /// <summary>
        /// Searches only this instance's direct representations, both families and nested
        /// instances, and returns the first match in enumeration order.
        /// </summary>
        public bool TryFindNestedViewRepresentation(Predicate<IViewRepresentation> predicate, [MaybeNullWhen(false)] out IViewRepresentation result)
        {
            Guard.ThrowIf.Argument.IsNull(predicate);

            using var representationsRef = _viewRepresentationStorage.AcquireSnapshot();
            foreach (var viewRepresentation in representationsRef.AllRepresentations)
            {
                if (predicate(viewRepresentation))
                {
                    result = viewRepresentation;
                    return true;
                }
            }

            result = null;
            return false;
        }
        
        /// <summary>
        /// Only direct representations are tested; deeper descendants are not searched.
        /// </summary>
        public bool HasNestedViewRepresentation<TViewRepresentation>() where TViewRepresentation : IViewRepresentation
        {
            using var representationsRef = _viewRepresentationStorage.AcquireSnapshot();

            foreach (var nestedViewRepresentation in representationsRef.AllRepresentations)
            {
                if (nestedViewRepresentation is TViewRepresentation)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Searches nested product instances at any depth; drawable families never match, because
        /// only the NestedInstances dictionaries are consulted.
        /// </summary>
        public bool TryFindDescendantWithGsMarker(GsMarker gsMarker,
            [MaybeNullWhen(false)] out IViewRepresentation viewRepresentation)
        {
            if (TryFindDescendantProductInstanceViewRepresentationWithGsMarker(gsMarker, out var foundProductInstance))
            {
                viewRepresentation = foundProductInstance;
            
                return true;
            }
            
            viewRepresentation = null;
            return false;
        }
        
        /// <summary>
        /// Finds the marker under which a descendant with the given id is nested, at any depth;
        /// when several match, the first one met in the depth-first walk wins.
        /// </summary>
        public bool TryFindGsMarkerOfDescendant(ProductInstanceId descendantProductViewRepresentationId, out GsMarker gsMarker)
        {
            if (TryFindGsMarkerOfNestedProductInstanceViewRepresentation(descendantProductViewRepresentationId, out gsMarker))
            {
                return true;
            }
            
            gsMarker = default;
            
            return false;
        }

        /// <summary>
        /// Returns the markers on the path from this instance's direct child down to the instance
        /// owning gsMarker, ending with gsMarker itself; this instance's own marker is not
        /// included.
        /// </summary>
        public ConstantList<GsMarker> GetGsMarkersOfNestedRepresentationsContainingGsMarker(GsMarker gsMarker) 
        {
            return CollectFromNestedRepresentationsContainingGsMarker(
                static (marker, _) => marker, 
                gsMarker);   
        }

        /// <summary>
        /// Same walk as above, but collects the product instance ids along the path instead of the
        /// markers.
        /// </summary>
        public ConstantList<ProductInstanceId> GetNestedProductInstanceIdsContainingGsMarker(GsMarker gsMarker) 
        {
            return CollectFromNestedRepresentationsContainingGsMarker(
                static (_, representation) => representation.Id.GetProductInstanceId(),
                gsMarker);
        }

        public bool TryFindIdOfDescendantWithGsMarker(GsMarker gsMarker, out ProductInstanceId productInstanceId)
        {
            if (TryFindDescendantWithGsMarker(gsMarker, out var viewRepresentation))
            {
                productInstanceId = viewRepresentation.Id.GetProductInstanceId();
                return true;
            }
            
            productInstanceId = default;
            return false;
        }
        
        /// <summary>
        /// Returns every marker beneath the owner of gsMarker, then gsMarker itself last. For
        /// example, if the owner nests A (which nests A1) and B, the list is A, B, A1, M, following
        /// dictionary enumeration and stack order. Empty when no owner is found.
        /// </summary>
        public ConstantList<GsMarker> GetAllNestedGsMarkersOfGsMarkerOwner(GsMarker gsMarker)
        {
            if (TryFindDescendantProductInstanceViewRepresentationWithGsMarker(
                    gsMarker,
                    out var viewRepresentation))
            {
                var gsMarkersBuilder = ConstantList.CreateBuilder<GsMarker>();
                
                CollectAllNestedMarkers(viewRepresentation, ref gsMarkersBuilder);
                gsMarkersBuilder.Add(gsMarker);

                return gsMarkersBuilder.MoveToConstant();
            }

            return ConstantList<GsMarker>.Empty;
        }

        private static SubRepresentationsBoundingBoxes GetSubRepresentationsBoundingBoxes(RepresentationsSnapshot.Ref representationsRef)
        {
            return new SubRepresentationsBoundingBoxes(representationsRef);
        }

        /// <summary>
        /// Overload without a grip provider; the private ViewportDraw then uses the default
        /// provider.
        /// </summary>
        protected override void ViewportDraw(
            IGiViewportDraw viewportDraw,
            EntityController entityController,
            EntityDrawContext drawContext)
        {
            Guard.ThrowIf.Argument.IsNull(viewportDraw);
            
            var productInstanceDataModel = DataCacheSlice;
            if (productInstanceDataModel is null)
            {
                return;
            }
            
            ViewportDraw(
                viewportDraw,
                entityController,
                productInstanceDataModel,
                drawContext);
        }
        
        private bool ContainsGsMarker(GsMarker gsMarker)
        {
            using var representationsRef = _viewRepresentationStorage.AcquireSnapshot();
            foreach (var (viewRepresentationGsMarker, productInstanceViewRepresentation) in 
                     representationsRef.NestedInstances)
            {
                if (viewRepresentationGsMarker.Equals(gsMarker))
                {
                    return true;
                }
                
                if (productInstanceViewRepresentation.ContainsGsMarker(gsMarker))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Draws all drawable families first and then all nested instances, all under one model
        /// transform that combines the world-to-model transform with the grip offsets. The result
        /// is false if any child draw returns false, but a failure does not stop the remaining
        /// children from drawing.
        /// </summary>
        private bool WorldDraw(
            IGiWorldDraw worldDraw,
            EntityController entityController,
            IProductInstanceData productInstanceDataModel,
            EntityDrawContext drawContext,
            GripOffsetsProvider<ICustomGripData> gripOffsetsProvider = default)
        {
            GetTransformedGripOffsetsProvider(
                worldDraw.Geometry().GetWorldToModelTransform(),
                productInstanceDataModel,
                gripOffsetsProvider,
                out var transformationByGridOffsets,
                out var transformedGripOffsetsProvider);
            
            // The new traits scope is disposed when the method ends, restoring whatever traits
            // were active before.
            using var subEntityTraits = worldDraw.SubEntityTraits().NewTraits();

            var result = true;
            using var representationsRef = _viewRepresentationStorage.AcquireSnapshot();
            // The transform cookie is declared after the snapshot, so it is disposed first and the
            // model transform is restored before the snapshot is released.
            using var transformCookie = worldDraw.Geometry().UsingModelTransform(transformationByGridOffsets);
            foreach (var drawableEntityContainer in representationsRef.DrawableFamilies)
            {
                // Visibility is the same for every child. When it is false nothing is drawn and
                // the result stays true.
                if (IsSubRepresentationVisible(drawContext.EntityDrawKind) &&
                    !drawableEntityContainer.DrawViewRepresentation(worldDraw, entityController, transformedGripOffsetsProvider, drawContext))
                {
                    result = false;
                }
            }
            
            foreach (var (gsMarker, productInstanceViewRepresentation) in representationsRef.NestedInstances)
            {
                if (IsSubRepresentationVisible(drawContext.EntityDrawKind))
                {
                    // Each nested instance is drawn under its own selection marker, which lets a
                    // pick on its geometry be traced back through the NestedInstances dictionary.
                    subEntityTraits.SetSelectionMarker(gsMarker);
                    // The non-short-circuit &= still calls DrawViewRepresentation after an earlier
                    // failure.
                    result &= productInstanceViewRepresentation.DrawViewRepresentation(
                        worldDraw, entityController, transformedGripOffsetsProvider, drawContext);
                }
            }
            
            return result;
        }

        /// <summary>
        /// Mirrors the world-draw path but ignores the children's return values.
        /// </summary>
        private void ViewportDraw(
            IGiViewportDraw viewportDraw,
            EntityController entityController,
            IProductInstanceData productInstanceDataModel,
            EntityDrawContext drawContext,
            GripOffsetsProvider<ICustomGripData> gripOffsetsProvider = default)
        {
            GetTransformedGripOffsetsProvider(
                viewportDraw.ViewportGeometry().GetWorldToModelTransform(),
                productInstanceDataModel,
                gripOffsetsProvider,
                out var transformationByGridOffsets,
                out var transformedGripOffsetsProvider);
            
            using var subEntityTraits = viewportDraw.SubEntityTraits().NewTraits();

            using var representationsRef = _viewRepresentationStorage.AcquireSnapshot();
            using var transformCookie = viewportDraw.ViewportGeometry().UsingModelTransform(transformationByGridOffsets);
            foreach (var drawableEntityContainer in representationsRef.DrawableFamilies)
            {
                if (IsSubRepresentationVisible(drawContext.EntityDrawKind))
                {
                    drawableEntityContainer.DrawViewRepresentation(
                        viewportDraw, entityController, transformedGripOffsetsProvider, drawContext);
                }
            }
            
            foreach (var (gsMarker, productInstanceViewRepresentation) in representationsRef.NestedInstances)
            {
                if (IsSubRepresentationVisible(drawContext.EntityDrawKind))
                {
                    subEntityTraits.SetSelectionMarker(gsMarker);
                    productInstanceViewRepresentation.DrawViewRepresentation(
                        viewportDraw, entityController, transformedGripOffsetsProvider, drawContext);
                }
            }
        }

        /// <summary>
        /// Both replacements are initialized with this instance's data and view entries before
        /// being passed to every direct child.
        /// </summary>
        protected override void SetUpDrawInner(
            IProductInstanceDrawReplacement<IGiWorldDraw> worldDrawReplacement,
            IProductInstanceDrawReplacement<IGiViewportDraw> viewportDrawReplacement)
        {
            Guard.ThrowIf.Argument.IsNull(worldDrawReplacement);
            Guard.ThrowIf.Argument.IsNull(viewportDrawReplacement);
        
            using var representationsRef = _viewRepresentationStorage.AcquireSnapshot();

            worldDrawReplacement.Initialize(ProductInstanceData, DwgViewDataEntry);
            viewportDrawReplacement.Initialize(ProductInstanceData, DwgViewDataEntry);
            
            foreach (var container in representationsRef.AllRepresentations)
            {
                container.SetUpDraw(worldDrawReplacement, viewportDrawReplacement);
            }
        }

        /// <summary>
        /// With no data slice the draw state is cleared, so culling, detail levels and the bound
        /// box fall back to their defaults. Otherwise the view-filter flag is read, the storage is
        /// rebuilt, and every child is invalidated. A new draw state is then stored in a single
        /// assignment.
        /// </summary>
        protected override void InvalidateGraphicPartsImpl(GraphicController graphicController)
        {
            var productInstanceData = DataCacheSlice;
            if (productInstanceData is null)
            {
                _drawState = null;
                return;
            }

            // A null visibility entry counts as not filtered for this view.
            var isFilteredByView =
                productInstanceData.VisibilityByFamiliesData.GetData()?.IsFilteredOn(
                    new ViewId(DwgViewDataEntry.Id)) ?? false;

            // Must run before the snapshot is acquired so that the snapshot reflects the rebuilt
            // children.
            _viewRepresentationStorage.Invalidate(productInstanceData);
            
            using var representationsRef = _viewRepresentationStorage.AcquireSnapshot();
            var hasGraphicDetailLevels = false;
            foreach (var viewRepresentation in representationsRef.AllRepresentations)
            {
                viewRepresentation.InvalidateGraphicParts(graphicController);
                
                if (viewRepresentation.HasGraphicDetailLevels)
                {
                    // One child with detail levels is enough for the whole instance to report
                    // them.
                    hasGraphicDetailLevels = true;  
                }
            }
            
            // Children are invalidated in the loop above before ComputeBoundBox reads their boxes,
            // so the union uses their current extents.
            _drawState = new ProductInstanceDrawState(
                hasGraphicDetailLevels,
                isFilteredByView,
                ComputeBoundBox(productInstanceData, isFilteredByView, representationsRef));
        }

        /// <summary>
        /// Unlike the graphic path, a missing data slice leaves everything untouched, and the draw
        /// state is never changed here.
        /// </summary>
        protected override void InvalidateCadPartsImpl(CadController cadController)
        {
            var productInstanceData = DataCacheSlice;
            if (productInstanceData is null)
            {
                return;
            }

            _viewRepresentationStorage.Invalidate(productInstanceData);
            
            using var representationsRef = _viewRepresentationStorage.AcquireSnapshot();
            foreach (var viewRepresentation in representationsRef.AllRepresentations)
            {
                viewRepresentation.InvalidateCadParts(cadController);
            }
        }

        /// <summary>
        /// The storage is rebuilt from the current slice before reading, so the children match the
        /// data; with no slice nothing is read.
        /// </summary>
        public override void DwgIn(IIdReader idReader)
        {
            Guard.ThrowIf.Argument.IsNull(idReader);

            var productInstanceData = DataCacheSlice;
            if (productInstanceData is null)
            {
                return;
            }

            _viewRepresentationStorage.Invalidate(productInstanceData);

            using var representationsRef = _viewRepresentationStorage.AcquireSnapshot();
            foreach (var viewRepresentation in representationsRef.AllRepresentations)
            {
                viewRepresentation.DwgIn(idReader);
            }
        }
        
        /// <summary>
        /// No invalidation here: whatever the current snapshot holds is written.
        /// </summary>
        public override void DwgOut(IIdWriter idWriter)
        {
            Guard.ThrowIf.Argument.IsNull(idWriter);
            
            using var representationsRef = _viewRepresentationStorage.AcquireSnapshot();
            foreach (var viewRepresentation in representationsRef.AllRepresentations)
            {
                viewRepresentation.DwgOut(idWriter);
            }
        }

        /// <summary>
        /// Gathers instance grips and joint element grips. If any exist, only allowed drawable
        /// families add grips, and an instance grip within Meter.Epsilon of a family grip gives way
        /// to it. Otherwise all family grips are added, plus a translation grip at the instance
        /// origin when none lies there. For example, with origin (5,0,0) and family grips at
        /// (0,0,0) and (5,0,0), no extra grip is added.
        /// </summary>
        protected override IEnumerable<ICustomGripData> GetCustomGripPoints(EntityController entityController, in TransformationMatrixStruct ownerTransformation)
        {
            // Check for invisible objects filter first
            if (ShouldCullByCustomFilter())
            {
                return Array.Empty<ICustomGripData>();
            }

            // A filtered instance returns before this point, so its grips are never computed.
            var grips = GetGrips();

            var result = grips.InstanceGrips
                .AsReadOnly()
                .Select(g => new DefaultCustomGripData(g))
                .ToList<ICustomGripData>();
            
            result.AddRange(GetJointElementCustomGrips());
            
            using var representationsRef = _viewRepresentationStorage.AcquireSnapshot();
            
            // The joint grip iterator has already run inside AddRange, so joint grips alone are
            // enough to take this branch.
            if (result.Any())
            {
                var allowedRepresentations = grips.AllowedDrawableFamilies;
                // Only families whose untyped id is listed in AllowedDrawableFamilies take part
                // here.
                var allowedDrawableFamiliesGrips = GetCustomGripsFromRepresentations(
                    representationsRef.DrawableFamilies
                        .AsEnumerable()
                        .Where(representation => allowedRepresentations.Contains(representation.Id.AsUntyped())),
                    entityController,
                    ownerTransformation);
                
                // Removing before adding keeps the family grip, not the instance grip, at any
                // shared point.
                result.UnorderedRemove(customGrip =>
                    allowedDrawableFamiliesGrips.Any(graphicFamilyGrip =>
                        customGrip.GripPoint.Equals(graphicFamilyGrip.GripPoint, Meter.Epsilon)));
                
                result.AddRange(allowedDrawableFamiliesGrips);
                
                return result;
            }
            
            result.AddRange(GetCustomGripsFromRepresentations(
                representationsRef.DrawableFamilies.AsEnumerable(), 
                entityController,
                ownerTransformation));
            
            // The origin grip uses the untyped instance id, index 0 and translation mode.
            if (result.All(g => !g.Grip.Location.Equals(Transformation.Translation, Meter.Epsilon)))
            {
                result.Add(new DefaultCustomGripData(new InstanceGrip(Id.AsUntyped(), 0, Transformation.Translation,
                    GripMode.Translation)));
            }

            return result;
        }
        
        /// <summary>
        /// A deferred iterator: it runs when AddRange enumerates it, and yields nothing without a
        /// data slice.
        /// </summary>
        private IEnumerable<ICustomGripData> GetJointElementCustomGrips()
        {
            var productInstanceDataModel = DataCacheSlice;
            if (productInstanceDataModel is null)
            {
                yield break;
            }
            
            // The identity matrix is passed as the owner transformation; every resulting grip
            // shares the instance id and index 0.
            var jointElementGripPositions = _jointElementGripsProvider.GetGripPositions(
                productInstanceDataModel,
                TransformationMatrixStruct.Identity);
            
            var gripId = Id.AsUntyped(); 
            
            foreach (var jointElementGripPosition in jointElementGripPositions.ToReadOnly())
            {
                yield return new DefaultCustomGripData(new InstanceGrip(
                    gripId, 
                    0,
                    jointElementGripPosition,
                    GripMode.Translation));
            }
        }

        /// <summary>
        /// Starts from sub-element highlighting and ORs in every child's flags, so children can add
        /// attributes but never remove this one.
        /// </summary>
        public override DrawableAttributes SubSetAttributes()
        {
            var attributes = DrawableAttributes.UsingSubElementHighlighting;
            
            using var representationsRef = _viewRepresentationStorage.AcquireSnapshot();
            
            foreach (var representation in representationsRef.AllRepresentations)
            {
                attributes |= representation.SubSetAttributes();
            }

            return attributes;
        }

        /// <summary>
        /// False when the product fragment, its data or its category hierarchy is missing;
        /// otherwise the product is visible unless the hierarchy is hidden.
        /// </summary>
        public bool IsProductVisible()
        {
            if (!ProductInstanceExplorer.TryGetFragment<IProductOfProductInstance>(out var productOfProductInstance) ||
                !productOfProductInstance.ProductData.TryGetData(out var productData))
            {
                return false;
            }

            if (!productData.CategoryHierarchy.TryGetData(out var categoryHierarchy))
            {
                return false;
            }

            return !categoryHierarchy.IsHidden;
        }

        /// <summary>
        /// Draw kinds for which IsNotRealObject is true are drawn even when the custom filter would
        /// cull the instance.
        /// </summary>
        private bool IsSubRepresentationVisible(EntityDrawKind entityDrawKind)
        {
            return entityDrawKind.IsNotRealObject() || !ShouldCullByCustomFilter();
        }

        /// <summary>
        /// An iterative depth-first walk that adds every marker below the given representation,
        /// excluding that representation's own marker. Each snapshot is released at the end of its
        /// loop iteration.
        /// </summary>
        private void CollectAllNestedMarkers(
            ProductInstanceViewRepresentation viewRepresentation,
            ref ConstantList<GsMarker>.Builder gsMarkers)
        {
            var viewRepresentationsStack = new Stack<ProductInstanceViewRepresentation>();
            viewRepresentationsStack.Push(viewRepresentation);

            while (viewRepresentationsStack.Count > 0)
            {
                using var currentRepresentationsRef = viewRepresentationsStack.Pop()._viewRepresentationStorage.AcquireSnapshot();
                
                foreach (var (gsMarker, nestedProductInstance) in currentRepresentationsRef.NestedInstances)
                {
                    gsMarkers.Add(gsMarker);
                    viewRepresentationsStack.Push(nestedProductInstance);
                }
            }
        }

        /// <summary>
        /// The lambda captures found, and the walk stops at the first representation whose direct
        /// nested dictionary contains the marker.
        /// </summary>
        private bool TryFindDescendantProductInstanceViewRepresentationWithGsMarker(
            GsMarker gsMarker,
            [MaybeNullWhen(false)] out ProductInstanceViewRepresentation descendantViewRepresentation)
        {
            ProductInstanceViewRepresentation? found = null;
            var result = TryFindNestedProductInstanceViewRepresentation(dictionary =>
            {
                if (dictionary.TryGetValue(gsMarker, out var foundViewRepresentation))
                {
                    found = foundViewRepresentation;
                    return true;
                }

                return false;
            });

            descendantViewRepresentation = found;
            return result;
        }
        
        /// <summary>
        /// A nullable local separates found from not found; on a miss the out value is the default
        /// marker.
        /// </summary>
        private bool TryFindGsMarkerOfNestedProductInstanceViewRepresentation(
            ProductInstanceId descendantViewRepresentationId,
            out GsMarker foundGsMarker)
        {
            GsMarker? found = null;
            var result = TryFindNestedProductInstanceViewRepresentation(dictionary =>
            {
                foreach (var (gsMarker, viewRepresentation) in dictionary)
                {
                    if (descendantViewRepresentationId.Equals(viewRepresentation.Id.GetProductInstanceId()))
                    {
                        found = gsMarker;
                        return true;
                    }
                }

                return false;
            });
            foundGsMarker = found ?? default;

            return result;
        }

        /// <summary>
        /// Each stack entry carries the results from this instance down to its parent.
        /// ImmutableArray.Add returns a new array, so sibling branches never share entries. For
        /// example, with this nesting A under marker a and A nesting B under marker b, querying b
        /// pops this, pushes (A, [a]), then pops A and returns [a, b].
        /// </summary>
        private ConstantList<TResult> CollectFromNestedRepresentationsContainingGsMarker<TResult>(
            Func<GsMarker, ProductInstanceViewRepresentation, TResult> resultGetter, GsMarker gsMarker)
        {
            var parentRepresentationsStack =
                new Stack<(ProductInstanceViewRepresentation Parent, ImmutableArray<TResult> PartialResult)>();
            parentRepresentationsStack.Push((this, ImmutableArray<TResult>.Empty));

            while (parentRepresentationsStack.Count > 0)
            {
                var (parent, gsMarkers) = parentRepresentationsStack.Pop();

                using var parentRepresentationsRef = parent._viewRepresentationStorage.AcquireSnapshot();

                if (parentRepresentationsRef.NestedInstances.TryGetValue(gsMarker,
                        out var nestedProductInstance))
                {
                    // The match is appended to the parent's partial path, so the owner's own entry
                    // always ends the list.
                    return gsMarkers.Add(resultGetter(gsMarker, nestedProductInstance)).AsEnumerable().ToConstantList();
                }

                foreach (var (markerOfNestedProductInstance, nestedInstance) in
                         parentRepresentationsRef.NestedInstances)
                {
                    parentRepresentationsStack.Push((nestedInstance,
                        gsMarkers.Add(resultGetter(markerOfNestedProductInstance, nestedInstance))));
                }
            }

            // Reached only after the whole tree has been walked without finding the marker.
            return ConstantList<TResult>.Empty;
        }

        /// <summary>
        /// Walks the tree depth-first from this instance. findFunc receives each representation's
        /// direct nested dictionary, and the walk stops at the first true, leaving remaining
        /// subtrees unvisited.
        /// </summary>
        private bool TryFindNestedProductInstanceViewRepresentation(
            Func<IReadOnlyDictionary<GsMarker, ProductInstanceViewRepresentation>, bool> findFunc)
        {
            var parentRepresentationsStack = new Stack<ProductInstanceViewRepresentation>();
            parentRepresentationsStack.Push(this);

            while (parentRepresentationsStack.Count > 0)
            {
                var parent = parentRepresentationsStack.Pop();

                // Only one snapshot is held at a time; it is released before the next popped
                // parent acquires its own.
                using var parentRepresentationsRef = parent._viewRepresentationStorage.AcquireSnapshot();

                if (findFunc(parentRepresentationsRef.NestedInstances.AsReadOnly()))
                {
                    return true;
                }

                foreach (var (_, nestedProductInstance) in parentRepresentationsRef.NestedInstances)
                {
                    parentRepresentationsStack.Push(nestedProductInstance);
                }
            }

            return false;
        }

        /// <summary>
        /// Values computed together in one graphic invalidation and published together.
        /// </summary>
        private sealed record ProductInstanceDrawState(
            bool HasGraphicDetailLevels,
            bool IsFiltered,
            BoundingBox3D BoundingBox);
        
        /// <summary>
        /// As a ref struct it lives only on the stack, so it cannot be kept beyond the method that
        /// holds the snapshot it enumerates.
        /// </summary>
        private readonly ref struct SubRepresentationsBoundingBoxes
        {
            private readonly RepresentationsSnapshot.AllRepresentationsEnumerable _subRepresentations;

            public SubRepresentationsBoundingBoxes(RepresentationsSnapshot.Ref representationsRef)
            {
                _subRepresentations = representationsRef.AllRepresentations;
            }

            public Enumerator GetEnumerator()
            {
                return new Enumerator(_subRepresentations);
            }

            public ref struct Enumerator
            {
                private RepresentationsSnapshot.AllRepresentationsEnumerable.Enumerator _enumerator;
                
                public Enumerator(RepresentationsSnapshot.AllRepresentationsEnumerable subRepresentations)
                {
                    _enumerator = subRepresentations.GetEnumerator();
                    Current = default;
                }

                /// <summary>
                /// Advances past children whose box is None; Current holds a meaningful box only
                /// after MoveNext returned true.
                /// </summary>
                public bool MoveNext()
                {
                    while (_enumerator.MoveNext())
                    {
                        var boundingBox = _enumerator.Current.GetBoundBox();
                        if (!boundingBox.IsNone())
                        {
                            Current = boundingBox;
                            return true;
                        }
                    }

                    return false;
                }

                public BoundingBox3D Current { get; private set; }

                /// <summary>
                /// Disposes the underlying snapshot enumerator; foreach calls this when the loop
                /// ends.
                /// </summary>
                public void Dispose()
                {
                    _enumerator.Dispose();
                }
            }
        }
    }
}
