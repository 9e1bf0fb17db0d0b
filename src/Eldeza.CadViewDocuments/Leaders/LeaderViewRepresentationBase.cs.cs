/*
 * Provides the shared behaviour of leader view representations, reading the leader family from one
 * data cache and the view's scale and projection from another. Invalidation lets the subclass
 * rebuild its graphic parts and then caches the bounding box the subclass reports, which
 * GetBoundBox returns until the next invalidation. Drawing is skipped when data is missing or the
 * bound instance is filtered out on this view; otherwise it goes through the grip-offset path when
 * the grips controller holds grips and offsets exist. Helpers draw the frame polyline and build
 * background wipeout MText sized to the text or the frame. Erasing publishes an erase event for
 * the template leader or for the family.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Layers;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.EventBroker;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Math = System.Math;
using AttachmentPoint = Prisarix.CadInterop.Objects.Primitives.MText.AttachmentPoint;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;

namespace Eldeza.CadViewDocuments.Leaders;

public abstract partial class LeaderViewRepresentationBase<T> :
    SpaceViewRepresentationWithCustomGrips<ILeaderGraphicData<T>, DefaultCustomGripData>, ILeaderViewRepresentation, IViewRepresentationWithBoundInstance
    where T : class, ILeaderBase
{
    /// <summary>
    /// Receives the erase events raised in PreErase.
    /// </summary>
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentLeaderGlobalPositionProvider _globalPositionProvider;
    /// <summary>
    /// Keeps grip state between GetCustomGripPoints and drawing, so WorldDraw can tell whether grip
    /// offsets apply.
    /// </summary>
    private readonly LeaderGripsController _gripsController = new();
    /// <summary>
    /// Holds its default value until InvalidateGraphicPartsImpl has run with data present.
    /// </summary>
    private BoundingBox3D _boundingBox;

    protected LeaderViewRepresentationBase(IConcurrentEventPublisher eventPublisher, IConcurrentLeaderGlobalPositionProvider globalPositionProvider,
        IDataCacheEntry<ILeaderGraphicData<T>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
        : base(eventPublisher, dataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
        Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
        Guard.ThrowIf.Argument.IsNull(globalPositionProvider, nameof(globalPositionProvider));

        _eventPublisher = eventPublisher;
        _globalPositionProvider = globalPositionProvider;
        // The representation is identified by the family id taken from the leader data cache
        // entry.
        Id = ProductInstanceOrFamilyId.CreateAsFamilyId(dataCache.Id);
    }

    public override ProductInstanceOrFamilyId Id { get; }

    public override bool ShouldCullByCustomFilter()
    {
        var graphicData = DataCacheSlice;
        if (graphicData is null)
        {
            return false;
        }

        // Any missing link in this null-conditional chain yields null, so the leader is culled
        // only when the visibility data explicitly reports it as filtered on this view.
        var isFilteredOnView = graphicData.BoundInstanceData
                                 ?.GetData()
                                 ?.ProductInstanceVisibilityData.GetData()
                                 ?.IsFilteredOn(new ViewId(DwgViewDataEntry.Id));


        return isFilteredOnView is true;
    }

    /// <summary>
    /// Throws when no graphic data is loaded, so callers that use it need no null checks of their
    /// own.
    /// </summary>
    protected T GetFamilyOrThrow()
    {
        return DataCacheSlice?.Facade ?? throw new NullReferenceException("Leader family data is null");
    }

    private TransformationMatrix GetBoundInstanceTransformationOrThrow()
    {
        return DataCacheSlice?.BoundInstanceTransformation ?? throw new NullReferenceException("Leader family data is null");
    }

    public override BoundingBox3D GetBoundBox() => _boundingBox;

    /// <summary>
    /// Distinguishes three cases: no data loaded yet, a leader with no bound instance (the id
    /// equals ProductInstanceId.Empty), and a valid bound instance.
    /// </summary>
    public BoundProductInstanceId GetBoundProductInstanceId()
    {
        if (DataCacheSlice is null)
        {
            return BoundProductInstanceId.NoInfoAboutBoundInstance();
        }

        var boundInstanceId = DataCacheSlice.Facade.IdOfBoundProductInstance;
        if (boundInstanceId != ProductInstanceId.Empty)
        {
            return BoundProductInstanceId.Valid(boundInstanceId);
        }

        return BoundProductInstanceId.NoBoundInstance();
    }

    protected sealed override void InvalidateGraphicPartsImpl(GraphicController graphicController)
    {
        if (DataCacheSlice is null)
        {
            return;
        }

        InvalidateGraphicPartsInner(graphicController);
        // The bounding box is computed after the subclass has rebuilt its parts, so it reflects
        // the new graphics.
        _boundingBox = GetBoundBoxImpl();
    }

    /// <summary>
    /// Converts the family indent to document size. For example, an indent of 0.002 m at
    /// DocumentScale 100 gives 0.2 m. It returns zero when view data is unavailable, but throws
    /// first if family data is missing.
    /// </summary>
    protected Meter GetScaledIndent()
    {
        var family = GetFamilyOrThrow();
        if (!DwgViewDataEntry.TryGetData(out ISpaceDwgViewData? viewData))
        {
            return Meter.Zero;
        }

        return family.IndentAroundText.Meter * (double)viewData.DocumentScale;
    }

    protected Meter GetScaledTextHeight()
    {
        var family = GetFamilyOrThrow();
        if (!DwgViewDataEntry.TryGetData(out ISpaceDwgViewData? viewData))
        {
            return Meter.Zero;
        }

        // Scaled the same way as the indent, e.g. a text height of 0.0025 m at scale 100 gives
        // 0.25 m.
        return family.TextHeight * (double)viewData.DocumentScale;
    }

    public sealed override void PreErase(bool erasing)
    {
        // Nothing is published when erasing is false.
        if (!erasing)
        {
            return;
        }

        var family = new FamilyId(Id.AsUntyped());
        // Template-based leaders are erased per view, so their event carries the view id, while
        // other leaders erase their whole family. Both events are published under the
        // EraseEventArgs type.
        if (FamilyByTemplateIdProvider.IsFamilyByTemplate(family))
        {
            var view = new ViewId(DwgViewDataEntry.Id);
            _eventPublisher.Publish(typeof(EraseEventArgs), new EraseTemplateLeaderEventArgs(family, view));
        }
        else
        {
            _eventPublisher.Publish(typeof(EraseEventArgs), new EraseFamilyEventArgs(family));
        }
    }

    protected override Layer DefaultLayer => Layer.Leader;

    private TransformationMatrixStruct GetCameraRotation()
    {
        return DwgViewDataEntry.GetProjectionTransformationMatrix();
    }

    protected override bool WorldDraw(IGiWorldDraw worldDraw,
        EntityController entityController,
        GripOffsetsProvider<DefaultCustomGripData> gripOffsetsProvider,
        EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
        // Returns true without drawing when there is no data or the leader is culled.
        if (DataCacheSlice is null || ShouldCullByCustomFilter())
        {
            return true;
        }

        // Grip offsets are used only when the controller has recorded grips and the provider
        // actually supplies offsets.
        if (_gripsController.HasGrips && !gripOffsetsProvider.IsEmpty())
        {
            return WorldDrawWithGripOffset(worldDraw, gripOffsetsProvider);
        }

        return WorldDraw(worldDraw);
    }

    private static double GetUniformScale(in TransformationMatrixStruct transformation)
    {
        // For a uniform scale s the determinant is s³, so the cube root recovers s; e.g. a
        // determinant of 8 gives 2. The absolute value keeps mirrored transforms positive.
        return Math.Cbrt(Math.Abs(transformation.Determinant));
    }


    protected override IEnumerable<DefaultCustomGripData> GetCustomGripPoints(EntityController entityController, in TransformationMatrixStruct transformation)
    {
        var graphicData = DataCacheSlice;
        if (graphicData is null)
        {
            return Array.Empty<DefaultCustomGripData>();
        }

        // The camera rotation comes from the view's projection matrix.
        return _gripsController.GetGripData(graphicData.Grips.ToReadOnly(), GetCameraRotation());
    }

    /// <param name="framePoints">точки рамочки в МКС</param>
    protected void DrawFrame(IGiWorldGeometry geometry, LeaderElementBoundingPoints framePoints)
    {
        Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
        // Families without a frame draw nothing.
        if (!GetFamilyOrThrow().HasFrame)
        {
            return;
        }

        Span<Position3D> points = stackalloc Position3D[5]
        { // данные обязаны обходиться по каемочке рамки
          framePoints.BottomLeft.ToPosition3D(Meter.Zero), framePoints.BottomRight.ToPosition3D(Meter.Zero), framePoints.TopRight.ToPosition3D(Meter.Zero), framePoints.TopLeft.ToPosition3D(Meter.Zero),
          // полилиния обязует закрываться
          framePoints.BottomLeft.ToPosition3D(Meter.Zero),
        };

        // The polyline is drawn in the Z=0 plane with the Z axis as its normal.
        geometry.Polyline(points, Vector3.ZAxis);
    }

    /// <param name="framePoints">точки рамочки в МКС</param>
    protected MTextData CreateFrameWipeoutData(LeaderElementBoundingPoints framePoints)
    {
        // The frame's size comes from its left edge height and bottom edge width, and the wipeout
        // is anchored at MiddleRight.
        var frameHeight = framePoints.TopLeft.Y - framePoints.BottomLeft.Y;
        var frameWidth = framePoints.BottomRight.X - framePoints.BottomLeft.X;
        return CreateTextWipeoutData(frameWidth, frameHeight, AttachmentPoint.MiddleRight);
    }

    protected MTextData CreateTextWipeoutData(IMText mText, AttachmentPoint attachmentPoint)
    {
        Guard.ThrowIf.Argument.IsNull(mText, nameof(mText));
        var textHeight = mText.ActualHeight();
        var textWidth = mText.ActualWidth();
        return CreateTextWipeoutData(textWidth.Meter, textHeight.Meter, attachmentPoint);
    }

    /// <param name="actualHeight">высота текста в МКС</param>
    /// <param name="actualWidth">КОРРЕКТНАЯ ширина текста в МКС</param>
    /// <param name="attachmentPoint">точка привязки внутри MText</param>
    private MTextData CreateTextWipeoutData(Meter actualWidth, Meter actualHeight, AttachmentPoint attachmentPoint)
    {
        var family = GetFamilyOrThrow();
        var textPoint = Position3D.Zero;
        var indent = new Position3D(actualWidth, actualHeight, Meter.Zero);
        // The background grows by the ratio of indent to text height; e.g. an indent of 0.5 with a
        // text height of 2.5 gives a scale of 1.2.
        var wipeoutScale = 1.0 + (double)(family.IndentAroundText / (Distance)family.TextHeight);
        // The empty string means only the background fill is drawn. Width and height are absolute
        // values, so a frame whose corners are reversed still yields positive sizes.
        return new MTextData(string.Empty)
        { // в МКС
            Width = Distance.CreateOrThrow(Meter.Abs(indent.X - textPoint.X)), Height = Distance.CreateOrThrow(Meter.Abs(indent.Y - textPoint.Y)),
            TextHeight = family.TextHeight,
            BackgroundScaleFactor = wipeoutScale, AttachmentPoint = attachmentPoint, BackgroundFill = true
        };
    }

    protected void DrawFrameWipeout(IGiWorldDraw worldDraw, IMText? frameWipeout, Position2D textPoint)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
        // A wipeout is drawn only when the family hides the background for the whole leader and a
        // wipeout object was supplied.
        if (GetFamilyOrThrow().HideBackground == Wipeout.WholeLeader && frameWipeout is not null)
        {
            var transformation = TransformationMatrixStruct.Identity.WithTranslation(textPoint.ToPosition3D(Meter.Zero));
            // The translation to textPoint applies only inside this using scope, so later geometry
            // is not shifted.
            using var _ = worldDraw.Geometry().UsingModelTransform(transformation);
            worldDraw.DrawMText(frameWipeout);
        }
    }

    /// <summary>
    /// Subclasses compute the box that InvalidateGraphicPartsImpl stores in _boundingBox.
    /// </summary>
    protected abstract BoundingBox3D GetBoundBoxImpl();
    protected abstract void InvalidateGraphicPartsInner(GraphicController graphicController);

    protected abstract bool DrawRepresentationByTwoPoint(IGiWorldDraw worldDraw, Position2D leaderPosition, Position2D extensionLinePosition);

    /// <summary>
    /// Контроллер ручек должен отвечать за правильное направление/вычисление оффсета ручки.
    /// </summary>
    private sealed partial class LeaderGripsController
    {
        /// <summary>
        /// Index 0 is the leader grip and index 1 the extension grip, two grips in all.
        /// </summary>
        private const int LeaderGripIndex = 0;
        private const int ExtensionGripIndex = 1;
        private const int GripsCount = 2;
        /// <summary>
        /// These fields remember the grips, their world positions and the camera rotation from the
        /// last query.
        /// </summary>
        private List<DefaultCustomGripData>? _lastProvidedGrips;
        private Position3D[]? _lastWCSGripsLocations;
        private TransformationMatrixStruct _lastCameraRotation;
        /// <summary>
        /// Reports grips as present once _lastProvidedGrips has been assigned.
        /// </summary>
        public bool HasGrips => _lastProvidedGrips != null;

        public LeaderGripsController()
        {
        }
    }
}
