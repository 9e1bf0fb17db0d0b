/*
 * Draws a space connection point in a CAD view and reports its bounding box, grips and single snap
 * point. Drawing is skipped for fast view draws or when the view hides auxiliary graphics.
 * Otherwise the shape is a ConnectionViewGeometry keyed by profile, width, height and alignment
 * slot count, and it is taken from an LRU cache passed in by the creator. During a grip drag, the
 * first grip offset goes through the profile's calculator to get new parameters and a matrix, and
 * the same DrawByConnectionParameters call then draws under that matrix.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.EventBroker;
using Eldeza.GripsCalculators;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

using Color = Prisarix.CadInterop.Objects.Primitives.Color;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments
{
    internal sealed partial class VolumeConnectionPointViewRepresentation : SpaceFamilyViewRepresentationWithDefaultGrips<ISpaceConnectionPoint>
    {
        private const double UpDirectionGlyphScale = 0.125;

        private static readonly Color UpGlyphColor = new(128, 128, 128, ColorMode.ByAci);

        private readonly IConcurrentSpaceConnectionCalculatorProvider _calculatorProvider;
        /// <summary>
        /// Shared with every other representation made by the same creator, so entities with equal
        /// geometry identifiers reuse one ConnectionViewGeometry instead of each building its own.
        /// </summary>
        private readonly NonPumpingConcurrentLruCache<GeometryIdentifier, ConnectionViewGeometry> _geometryCache;

        internal VolumeConnectionPointViewRepresentation(IConcurrentEventPublisher eventPublisher,
            IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceConnectionPoint>> gripDataModel,
            IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
            IConcurrentSpaceConnectionCalculatorProvider calculatorProvider,
            NonPumpingConcurrentLruCache<GeometryIdentifier, ConnectionViewGeometry> geometryCache)
            : base(eventPublisher, gripDataModel, dwgViewData)
        {
            Guard.ThrowIf.Argument.IsNull(geometryCache, nameof(geometryCache));
            Guard.ThrowIf.Argument.IsNull(calculatorProvider, nameof(calculatorProvider));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(gripDataModel, nameof(gripDataModel));
            Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));

            _calculatorProvider = calculatorProvider;
            _geometryCache = geometryCache;
        }

        public override bool IsTransformable => false;

        /// <summary>
        /// Plain draw path: the parameters come from the stored connection point alone, with no
        /// grip offset applied. The return value reports whether drawing succeeded.
        /// </summary>
        protected override bool WorldDrawImpl(IGiWorldDraw worldDraw, EntityController entityController, EntityDrawContext drawContext, ISpaceConnectionPoint connectionPoint)
        {
            Guard.ThrowIf.Argument.IsNull(connectionPoint, nameof(connectionPoint));
            Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

            // Fast view draws (which leave auxiliary graphics out) and views that hide auxiliary
            // graphics draw nothing but still report success.
            if (ShouldHideConnectionPoints(drawContext.EntityDrawKind))
                return true;

            return DrawByConnectionParameters(worldDraw, new(connectionPoint));
        }

        /// <summary>
        /// Grip-drag draw path: it applies the current grip offset to the connection point before
        /// drawing.
        /// </summary>
        protected override bool WorldDrawImpl(
            IGiWorldDraw worldDraw,
            EntityController entityController,
            GripOffsetsProvider<DefaultCustomGripData> gripOffsetsProvider,
            EntityDrawContext drawContext,
            ISpaceConnectionPoint connectionPoint)
        {
            Guard.ThrowIf.Argument.IsNull(connectionPoint, nameof(connectionPoint));
            Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

            if (gripOffsetsProvider.IsEmpty())
            {
                // With no grip offsets, the moved-object preview falls back to the base grip
                // drawing and every other kind uses the plain draw path.
                return drawContext.EntityDrawKind != EntityDrawKind.PreviewForMovedObject
                    ? WorldDraw(worldDraw, entityController, drawContext)
                    : base.WorldDrawImpl(worldDraw, entityController, gripOffsetsProvider, drawContext, connectionPoint);
            }

            // Only the first instance grip and its offset take part; any further offsets in the
            // provider are not read here.
            var (instanceGrip, gripOffset) = gripOffsetsProvider.First(TransformationMatrixStruct.Identity);
            var (actualGripIndex, grip) = (instanceGrip.Index, gripOffset);

            var calculator = _calculatorProvider.Provide(connectionPoint.Profile);

            // The defaults pair the current model-to-world transform with the stored point. The
            // calculator then applies the grip index and offset to them.
            var defaultConnectionPointParameters = new ConnectionPointParameters((TransformationMatrix)worldDraw.Geometry().GetModelToWorldTransform(), connectionPoint);

            // When the calculator cannot produce parameters for this grip, nothing is drawn, but
            // true is still returned, so the draw is not treated as a failure.
            if (!calculator.TryGetParameters(defaultConnectionPointParameters, actualGripIndex, grip, out var connectionPointParameters))
                return true;

            // The world-to-model factor cancels the current model transform, so only
            // connectionPointParameters.Matrix places the preview. The using declaration restores
            // the previous transform when the method returns.
            using var _ = worldDraw
                .Geometry()
                .UsingModelTransform(worldDraw.Geometry().GetWorldToModelTransform() * connectionPointParameters.Matrix);

            return DrawByConnectionParameters(worldDraw, connectionPointParameters);
        }

        private bool ShouldHideConnectionPoints(EntityDrawKind drawKind)
        {
            // Either condition is enough: a fast view draw, or the view's hide-auxiliary-graphics
            // setting.
            return drawKind == EntityDrawKind.FastView || DwgViewDataEntry.GetHideAuxiliaryGraphics();
        }

        private ConnectionViewGeometry GetOrCreateConnectionViewGeometry(in ConnectionPointParameters connectionPointParameters)
        {
            // The key uses the actual alignment slot count, so points with the same profile and
            // size but a different slot count get separate geometry.
            var geometryId = new GeometryIdentifier(
                connectionPointParameters.Profile,
                connectionPointParameters.Width,
                connectionPointParameters.Height,
                connectionPointParameters.GetActualAlignmentSlotsCount()
            );

            if (_geometryCache.TryGet(geometryId, out var geometry))
                return geometry;

            // On a miss, the geometry is built from the key's own fields and stored. Later lookups
            // with an equal key then return this instance until the LRU evicts it.
            geometry = new(geometryId.ProfileType, geometryId.Width, geometryId.Height, geometryId.SlotsCount);
            _geometryCache.Set(geometryId, geometry);

            return geometry;
        }

        protected override bool TryGetGripsImpl([MaybeNullWhen(false)] out ViewRepresentationGripPack grips)
        {
            // With no cached data slice there is nothing to compute grips from, so the method
            // reports false with null grips.
            if (DataCacheSlice is null)
            {
                grips = null;
                return false;
            }

            // Grips are computed from the slice and the current transformation, then frozen into a
            // constant list.
            grips = new(GetServerSideGrips(DataCacheSlice, (TransformationMatrix)Transformation).ToConstantList());
            return true;
        }

        protected override BoundingBox3D GetBoundBoxImpl(ISpaceConnectionPoint connectionPoint)
        {
            Guard.ThrowIf.Argument.IsNull(connectionPoint, nameof(connectionPoint));

            // Built without a transform, unlike the grip path, so the box comes straight from the
            // cached geometry's own coordinates.
            var parameters = new ConnectionPointParameters(connectionPoint);

            return GetOrCreateConnectionViewGeometry(parameters).GetBoundingBox();
        }

        protected override Position3D[] SubGetOsnapPointsImpl(EntityController entityController, OsnapMode osnapMode, GsMarker gsSelectionMark, Position3D pickPoint, Position3D lastPoint, TransformationMatrix viewXform, ISpaceConnectionPoint connectionPoint)
        {
            // Returns exactly one snap point, the origin of the entity transformation. The osnap
            // mode, pick point and last point do not change it.
            return new[] { Transformation.Translation };
        }

        /// <summary>
        /// Record struct value equality over all four fields is what lets equal shapes hit the same
        /// geometry cache entry.
        /// </summary>
        public record struct GeometryIdentifier(
            PipeProfileType ProfileType,
            Length Width,
            Length Height,
            uint SlotsCount
        );
    }
}
