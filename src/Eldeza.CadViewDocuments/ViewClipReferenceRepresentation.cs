/*
 * Draws a view clip reference entity. Each graphic or CAD invalidation rebuilds a draw-state
 * record from the cached family data and stores it in a volatile field; every reader copies that
 * field once, so a draw on a worker thread keeps working with one consistent state. WorldDraw and
 * DrawEditPreview turn the state, plus a dragged contour where there is one, into a draw snapshot.
 * They hand it to a short-lived drawer struct. The drawer either draws the source view's content
 * clipped to a prism over the contour together with its wireframe, or draws the wireframe with an
 * error label when the reference is invalid, cyclic or its source is unavailable. Grips, osnap
 * points and the bounding box come from the same state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Eldeza.CadViewDocuments.Projection.GraphicPartsCollector;
using Eldeza.CadViewEntities;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DefaultFamilyParameters;
using Eldeza.EventBroker;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using DrawableAttributes = Prisarix.CadInterop.Objects.CustomObjects.DrawableAttributes;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    ///     Draws a view clip reference: the source view's content clipped to the prism over the footprint contour,
    ///     together with the prism wireframe.
    /// </summary>
    public sealed class ViewClipReferenceRepresentation : SpaceViewRepresentationWithCustomGrips<IViewClipReferenceData, ICustomGripData>, IGraphicViewRepresentation, IViewRepresentation
    {
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentClipSourceBlockProvider _clipSourceBlockProvider;
        /// <summary>
        /// Null until the first invalidation, and again whenever the data cache slice is null. A
        /// rebuild replaces the whole record rather than mutating it, so readers that copied the
        /// reference keep a coherent set of values.
        /// </summary>
        private volatile ClipDrawState? _state;
        /// <summary>
        /// Set at most once, on the first graphic invalidation. While it is still null the drawer
        /// falls back to plain text for its error labels.
        /// </summary>
        private volatile ViewClipReferenceErrorLabels? _labels;

        internal ViewClipReferenceRepresentation(
            IConcurrentEventPublisher eventPublisher,
            IDataCacheEntry<IViewClipReferenceData> familyDataCache,
            IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
            IConcurrentClipSourceBlockProvider clipSourceBlockProvider)
            : base(eventPublisher, familyDataCache, dwgViewData)
        {
            // The base constructor has already received these same arguments. These guards still
            // reject nulls before any field of this class is assigned.
            Guard.ThrowIf.Argument.IsNull(eventPublisher);
            Guard.ThrowIf.Argument.IsNull(familyDataCache);
            Guard.ThrowIf.Argument.IsNull(dwgViewData);
            Guard.ThrowIf.Argument.IsNull(clipSourceBlockProvider);

            _eventPublisher = eventPublisher;
            _clipSourceBlockProvider = clipSourceBlockProvider;
            // Fixed at construction as a family id built from the cache entry id. PreErase
            // publishes this id when the entity is erased.
            Id = ProductInstanceOrFamilyId.CreateAsFamilyId(familyDataCache.Id);
        }

        public override ProductInstanceOrFamilyId Id
        {
            get;
        }

        /// <summary>
        /// Reads the live data cache slice, not the built state, so it can differ from what was
        /// last drawn until the next rebuild.
        /// </summary>
        public ViewId SourceViewId => DataCacheSlice?.SourceViewId ?? ViewId.Empty;

        public int ContourVertexCount => DataCacheSlice?.BaseContour.Count ?? 0;

        /// <summary>
        ///     Visible draw slice — the footprint contour and basis as last rebuilt from the saved data.
        ///     Edit-preview overrides of the grip drag are not included.
        /// </summary>
        public ViewClipReferenceSlice? Slice
        {
            get
            {
                var state = _state;
                // Builds a new slice object on every call from the saved contour and
                // transformation. It returns null before the first rebuild.
                return state == null ? null : new ViewClipReferenceSlice(state.BaseContour, state.Transformation);
            }
        }

        protected override bool TryGetTransformation([MaybeNullWhen(false)] out TransformationMatrix transformation)
        {
            // The state is copied to a local once, so the null check and the read of
            // Transformation see the same instance.
            var state = _state;
            if (state != null)
            {
                transformation = state.Transformation;
                return true;
            }

            transformation = null;
            return false;
        }

        protected override void InvalidateGraphicPartsImpl(GraphicController graphicController)
        {
            // The state is rebuilt before the labels are touched, so a draw that follows has the
            // new geometry even when label creation is skipped.
            RebuildState();
            // Two threads can both create labels here. CompareExchange keeps only the first
            // instance stored and discards the other.
            if (_labels == null)
                Interlocked.CompareExchange(ref _labels, ViewClipReferenceErrorLabels.Create(graphicController.MTextCreator), null);
        }

        protected override void InvalidateCadPartsImpl(CadController cadController)
        {
            RebuildState();
        }

        private void RebuildState()
        {
            var data = DataCacheSlice;
            // A null state makes WorldDraw, DrawEditPreview, the grips, osnap and bounds all fall
            // back to their empty results.
            _state = data == null ? null : CreateState(data);
        }

        /// <summary>
        /// Contour validity and label placement are computed once per rebuild here rather than on
        /// every draw.
        /// </summary>
        private static ClipDrawState CreateState(IViewClipReferenceData data)
        {
            var contour = data.BaseContour;

            return new ClipDrawState(
                data.SourceViewId,
                data.Transformation,
                contour,
                data.Height,
                ClipContourGeometry.IsValidContour(contour),
                data.ContentTransformation,
                data.TargetViewCyclicDependencies,
                ViewReferenceLabelPlacement.TryCreate(contour, data.Height));
        }

        /// <summary>
        /// Returns true on every path, including when no state has been built yet.
        /// </summary>
        protected override bool WorldDraw(
            IGiWorldDraw worldDraw,
            EntityController entityController,
            GripOffsetsProvider<ICustomGripData> gripOffsetsProvider,
            EntityDrawContext drawContext)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw);

            var state = _state;
            if (state == null)
                return true;

            var geometry = worldDraw.Geometry();
            // The model transform stays pushed until the method returns, so the snapshot and the
            // drawer work in the contour's local coordinates.
            using var _ = geometry.UsingModelTransform(state.Transformation);
            // The grip offsets are read after the transform is pushed, so the world-to-model
            // transform taken inside includes it.
            var snapshot = ResolveDrawSnapshot(state, gripOffsetsProvider, geometry);

            // A new drawer is made per call, capturing the labels as they are at this moment.
            var drawer = NewDrawer();
            drawer.Draw(worldDraw, entityController, state, snapshot, drawContext.IsNotRealObject());
            return true;
        }

        /// <summary>Re-draws the reference with an edited contour while a grip is being dragged.</summary>
        public void DrawEditPreview(IGiWorldDraw worldDraw, EntityController entityController, ConstantList<Position3D> contour)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw);
            // The contour must be an initialized list; an uninitialized struct is rejected here.
            Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));

            var state = _state;
            if (state == null)
                return;

            var geometry = worldDraw.Geometry();
            using var _ = geometry.UsingModelTransform(state.Transformation);

            // Only the contour comes from the caller; height and content transformation stay as
            // saved. IsEditPreview makes the drawer validate this contour first. Passing
            // isNotRealObject true skips the prism clip.
            var snapshot = new ViewClipReferenceDrawSnapshot(contour, state.Height, state.ContentTransformation, ViewReferenceLabelPlacement.TryCreate(contour, state.Height), IsEditPreview: true);
            var drawer = NewDrawer();
            drawer.Draw(worldDraw, entityController, state, snapshot, isNotRealObject: true);
        }

        private static ViewClipReferenceDrawSnapshot ResolveDrawSnapshot(
            ClipDrawState state,
            GripOffsetsProvider<ICustomGripData> gripOffsetsProvider,
            IGiWorldGeometry geometry)
        {
            // With no grip being dragged, the saved contour and the label placement cached at
            // rebuild are reused unchanged.
            if (gripOffsetsProvider.IsEmpty())
                return new ViewClipReferenceDrawSnapshot(state.BaseContour, state.Height, state.ContentTransformation, state.LabelPlacement, IsEditPreview: false);

            // Only the first grip offset is used. It is brought into model space with the
            // geometry's current world-to-model transform.
            var (grip, offset) = gripOffsetsProvider.First(geometry.GetWorldToModelTransform());
            // ClipGripEdit.Apply returns the contour, height and content transformation to preview
            // for this grip index. The label placement is then recomputed from the previewed
            // contour and height.
            var preview = ClipGripEdit.Apply(state.BaseContour, state.Height, state.ContentTransformation, grip.Index, offset);
            return new ViewClipReferenceDrawSnapshot(preview.Contour, preview.Height, preview.ContentTransformation, ViewReferenceLabelPlacement.TryCreate(preview.Contour, preview.Height), IsEditPreview: true);
        }

        /// <summary>
        /// One grip per grip position of the saved clip zone (vertices, edges, the pan grip), in world
        /// coordinates; none while no state is built or the contour is empty.
        /// </summary>
        protected override IEnumerable<ICustomGripData> GetCustomGripPoints(EntityController entityController, in TransformationMatrixStruct ownerTransformation)
        {
            var data = DataCacheSlice;
            var state = _state;
            // Returns no grips while there is no data, no built state, or an empty contour.
            if (data == null || state == null || state.BaseContour.Count == 0)
                return Array.Empty<ICustomGripData>();

            var localToWorld = state.Transformation;
            var result = new List<ICustomGripData>();
            // Each grip is turned into grip data by the visitor against the saved contour. Indexes
            // that TryVisit rejects for this vertex count are dropped from the result.
            foreach (var grip in GetServerSideGrips(data, localToWorld))
            {
                var visitor = new ClipCustomGripDataVisitor(grip, state.BaseContour, in localToWorld);
                if (ClipGripEdit.TryVisit<ClipCustomGripDataVisitor, ICustomGripData>(grip.Index, state.BaseContour.Count, visitor, out var gripData))
                    result.Add(gripData);
            }

            return result;
        }

        private ViewClipReferenceDrawer NewDrawer() => new(_clipSourceBlockProvider, _labels);

        public override void PreErase(bool erasing)
        {
            // Nothing is published when the erase is being undone (erasing is false).
            if (!erasing)
                return;

            // The event is published under the EraseEventArgs type key and carries the family id
            // fixed in the constructor.
            _eventPublisher.Publish(typeof(EraseEventArgs), new EraseFamilyEventArgs(Id.GetFamilyId()));
        }

        public override Position3D[] SubGetOsnapPoints(
            EntityController entityController,
            OsnapMode osnapMode,
            GsMarker gsSelectionMark,
            Position3D pickPoint,
            Position3D lastPoint,
            in TransformationMatrixStruct worldToDisplayTransformation)
        {
            var state = _state;
            // No snap points are given while there is no state or the saved contour is invalid.
            // Otherwise the prism outline's vertices are returned in world coordinates, and the
            // pick point, the last point and the mode are ignored.
            if (state == null || !state.IsValid)
                return Array.Empty<Position3D>();

            var outline = new ViewClipReferenceOutline(state.BaseContour, state.Height);
            var transformation = state.Transformation;

            return outline.GetVertices(in transformation);
        }

        public override BoundingBox3D GetBoundBox()
        {
            var state = _state;
            if (state == null)
                return BoundingBox3D.None;

            // An empty contour has no extent of its own. It gets a cube of side LabelLevelHeight
            // anchored at the local origin instead.
            if (state.BaseContour.Count == 0)
                return GetLabelMarkerBox().TransformBy(state.Transformation);

            var bounds2D = ClipContourGeometry.GetContourBounds(state.BaseContour);
            var bottomZ = ClipContourGeometry.GetBottomZ(state.BaseContour);

            // Example: a contour spanning x 0..2 and y 0..3 with bottom z 1 and a height of 2 m
            // gives a model box from (0,0,1) to (2,3,3) before the transform. Note that the
            // constructor takes max first, then min.
            var max = new Position3D(bounds2D.Max.X, bounds2D.Max.Y, bottomZ + state.Height.Meter);
            var min = new Position3D(bounds2D.Min.X, bounds2D.Min.Y, bottomZ);

            var modelBox = new BoundingBox3D(max, min);

            return modelBox.TransformBy(state.Transformation);
        }

        private static BoundingBox3D GetLabelMarkerBox()
        {
            var size = DefaultViewParameters.LabelLevelHeight;
            var max = new Position3D(size.Meter, size.Meter, size.Meter);

            return new BoundingBox3D(max, Position3D.Zero);
        }

        public override DrawableAttributes SubSetAttributes() => DrawableAttributes.IsCompoundObject;

        // Fields are captured once per draw to avoid concurrency issues between worker threads.
        private readonly struct ViewClipReferenceDrawer
        {
            /// <summary>
            /// Used only for contour-validation errors during a grip drag; the other error frames
            /// keep the current traits.
            /// </summary>
            private static readonly Color InvalidPreviewColor = new(255, 0, 0, ColorMode.ByColor);

            private readonly IConcurrentClipSourceBlockProvider _clipSourceBlockProvider;
            private readonly ViewClipReferenceErrorLabels? _labels;

            public ViewClipReferenceDrawer(IConcurrentClipSourceBlockProvider clipSourceBlockProvider, ViewClipReferenceErrorLabels? labels)
            {
                Guard.ThrowIf.Argument.IsNull(clipSourceBlockProvider);

                _clipSourceBlockProvider = clipSourceBlockProvider;
                _labels = labels;
            }

            public void Draw(
                IGiWorldDraw worldDraw,
                EntityController entityController,
                ClipDrawState state,
                in ViewClipReferenceDrawSnapshot snapshot,
                bool isNotRealObject)
            {
                Guard.ThrowIf.Argument.IsNull(worldDraw);
                Guard.ThrowIf.Argument.IsNull(state);

                // The checks run in a fixed order. The preview contour is checked first, then the
                // saved validity, then the cycle data, and finally the source content. The
                // validation error is only read when TryGetContourValidationError returns true.
                ClipContourValidationError contourValidationError = default;
                if (snapshot.IsEditPreview && ClipContourGeometry.TryGetContourValidationError(snapshot.Contour, out contourValidationError))
                {
                    DrawInvalidPreview(worldDraw, in snapshot, contourValidationError);
                    return;
                }

                // IsValid describes the saved contour. A valid preview contour over an invalid
                // saved contour therefore still draws as an invalid reference.
                if (!state.IsValid)
                {
                    DrawInvalidReference(worldDraw, in snapshot);
                    return;
                }

                // Known cycles are caught from cached dependency data before the source content is
                // entered at all.
                if (IsReferenceInCycle(state))
                {
                    DrawCyclicReference(worldDraw, in snapshot);
                    return;
                }

                // A clip is allowed on 3D views only: it must never reach the projection graphic collector.
                Guard.ThrowIf.Precondition.Failed(worldDraw.Geometry() is not IProjectionGiWorldGeometry, "View clip reference must not be drawn into a projection: it is allowed on 3D views only.");

                // The content scope is disposed at the end of Draw. A re-entrant draw of the same
                // source is reported through the ReentrantDraw status and shown as cyclic.
                using var content = ClipSourceViewContent.Enter(entityController, _clipSourceBlockProvider, state.SourceViewId);

                switch (content.Status)
                {
                    case ClipSourceViewContentStatus.Available:
                        DrawContent(worldDraw, entityController, in content, in snapshot, isNotRealObject);
                        break;

                    case ClipSourceViewContentStatus.SourceBlockUnavailable:
                        DrawInvalidReference(worldDraw, in snapshot);
                        break;

                    case ClipSourceViewContentStatus.ReentrantDraw:
                        DrawCyclicReference(worldDraw, in snapshot);
                        break;

                    default:
                        // Any status other than the three handled above throws.
                        throw new ArgumentOutOfRangeException(nameof(content.Status), content.Status, null);
                }
            }

            private static bool IsReferenceInCycle(ClipDrawState state)
            {
                var dependencies = state.TargetViewCyclicDependencies;
                // A missing cache entry, or an entry with no data, counts as not cyclic.
                return dependencies != null
                    && dependencies.TryGetData(out var data)
                    && data.CyclicSourceViewIds.Contains(state.SourceViewId);
            }

            private void DrawContent(
                IGiWorldDraw worldDraw,
                EntityController entityController,
                in ClipSourceViewContent content,
                in ViewClipReferenceDrawSnapshot snapshot,
                bool isNotRealObject)
            {
                // The wireframe is drawn only after the content succeeds. On failure the
                // invalid-reference path draws its own wireframe, so it is never drawn twice.
                if (!TryDrawClippedContent(worldDraw, entityController, in content, in snapshot, isNotRealObject))
                {
                    DrawInvalidReference(worldDraw, in snapshot);
                    return;
                }

                DrawPrismWireframe(worldDraw.Geometry(), in snapshot);
            }

            private static bool TryDrawClippedContent(
                IGiWorldDraw worldDraw,
                EntityController entityController,
                in ClipSourceViewContent content,
                in ViewClipReferenceDrawSnapshot snapshot,
                bool isNotRealObject)
            {
                var geometry = worldDraw.Geometry();
                // The clip is skipped only when the snapshot is a preview and the object is not
                // real. WorldDraw passes the context's flag, so a grip-drag preview on a real
                // object is still clipped.
                var isEditPreview = snapshot.IsEditPreview && isNotRealObject;
                var bottomZ = ClipContourGeometry.GetBottomZ(snapshot.Contour);

                // The source view's 3D content is clipped to the footprint prism except during a grip-drag preview.
                using var _ = isEditPreview
                    ? null
                    : geometry.PushPrismClipBoundaryScoped(snapshot.Contour, bottomZ, bottomZ + snapshot.Height.Meter);

                // The content is drawn while the clip boundary is pushed. The boundary is popped
                // when the method returns; with a null scope, nothing is pushed or popped.
                return content.TryDraw(worldDraw, entityController, snapshot.ContentTransformation);
            }

            private void DrawInvalidPreview(IGiWorldDraw worldDraw, in ViewClipReferenceDrawSnapshot snapshot, ClipContourValidationError error)
            {
                // The red color applies to both the frame and the label and is restored when the
                // traits scope is disposed.
                using var _ = worldDraw.SubEntityTraits().NewTraits();
                _.SetColor(InvalidPreviewColor);

                // The fallback text comes from the error itself for use when no label object
                // exists yet.
                DrawFrameWithLabel(worldDraw, in snapshot, _labels?.ForContourError(error), error.ToMessage());
            }

            private void DrawInvalidReference(IGiWorldDraw worldDraw, in ViewClipReferenceDrawSnapshot snapshot)
                => DrawFrameWithLabel(worldDraw, in snapshot, _labels?.Invalid, Strings.InvalidViewClipReferenceLabel);

            private void DrawCyclicReference(IGiWorldDraw worldDraw, in ViewClipReferenceDrawSnapshot snapshot)
                    => DrawFrameWithLabel(worldDraw, in snapshot, _labels?.Cyclic, Strings.CyclicViewClipReferenceLabel);

            private static void DrawFrameWithLabel(IGiWorldDraw worldDraw, in ViewClipReferenceDrawSnapshot snapshot, ViewReferenceErrorLabel? label, string fallbackText)
            {
                DrawPrismWireframe(worldDraw.Geometry(), in snapshot);
                DrawLabel(worldDraw, label, snapshot.LabelPlacement, fallbackText);
            }

            private static void DrawPrismWireframe(IGiWorldGeometry geometry, in ViewClipReferenceDrawSnapshot snapshot)
            {
                var outline = new ViewClipReferenceOutline(snapshot.Contour, snapshot.Height);
                outline.DrawEdges(geometry);
            }

            private static void DrawLabel(
                IGiWorldDraw worldDraw,
                ViewReferenceErrorLabel? label,
                ViewReferenceLabelPlacement? placement,
                string fallbackText)
            {
                // A label object is drawn only when both the label and its placement exist.
                // Otherwise plain text is drawn at the placement center, or at the local origin
                // when there is no placement.
                if (label != null && placement != null)
                {
                    label.Draw(worldDraw, placement);
                    return;
                }

                worldDraw.Geometry().Text(
                    placement?.Center ?? Position3D.Zero,
                    Vector3.ZAxis,
                    Vector3.XAxis,
                    Length.Default,
                    Distance.Zero,
                    0,
                    fallbackText);
            }
        }

        /// <summary>
        /// Every value a draw needs, captured together at rebuild so that one draw never mixes data
        /// from two rebuilds.
        /// </summary>
        private sealed record ClipDrawState(
            ViewId SourceViewId,
            TransformationMatrixStruct Transformation,
            ConstantList<Position3D> BaseContour,
            Length Height,
            bool IsValid,
            TransformationMatrixStruct ContentTransformation,
            IDataCacheEntry<IViewClipReferenceCyclicDependenciesData>? TargetViewCyclicDependencies,
            ViewReferenceLabelPlacement? LabelPlacement);
    }
}
