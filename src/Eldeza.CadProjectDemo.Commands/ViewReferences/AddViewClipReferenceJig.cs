/*
 * Interactive picking of a clip zone for a view clip reference, ending in a contour and a height.
 * TryBuildClipZone repeatedly prompts through a jig for contour points. Its preview callback and
 * the picking loop both edit the jig representation's Points list, which holds the committed
 * points plus, during a drag, one trailing cursor point. The user can pick points, remove the last
 * one, cancel, or finish with a null response. A finished contour is validated relative to the
 * insertion position. The vertical extent is then derived from the source block's geometric
 * extents, scaled, widened by a gap, and combined with the contour into a ClipZoneDefinition.
 * Disposing releases the jig.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Common;
using Eldeza.CadGeometryConverters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Jiging;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Scaffolding;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences;

internal sealed partial class AddViewClipReferenceJig : Disposable
{
    // Constants ------------------------------

    private const UserInputControls PointInputControls =
        UserInputControls.NullResponseAccepted |
        UserInputControls.Accept3dCoordinates;

    /// <summary>
    /// char.Parse throws unless the resource key string is exactly one character long.
    /// </summary>
    private static readonly PromptKeyword RemoveLastKeyword =
        new(char.Parse(Strings.RemoveLastKey), Strings.RemoveLast);

    // Fields ---------------------------------

    private readonly PredefinedDatabaseProvider _databaseProvider;
    private readonly ProjectDocumentCommandParameters _parameters;
    private readonly Eldeza.CadPlatform.Jiging.IJig<JigSpaceViewEntity> _jig;
    /// <summary>
    /// Its Points list is the one buffer shared by the picking loop and the preview callback; the
    /// mediator renders it during the drag.
    /// </summary>
    private readonly ViewClipReferenceJigRepresentation _jigRepresentation;
    private readonly ITemporaryViewRepresentationMediator<ViewClipReferenceJigRepresentation> _mediator;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentClipSourceBlockProvider _clipSourceBlockProvider;
    private readonly ViewId _sourceViewId;
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _viewDataCache;
    /// <summary>
    /// Picked points are pinned to this Z, the contour is validated relative to this position, and
    /// the clip zone bottom is measured from its Z.
    /// </summary>
    private readonly Position3D _insertPosition;

    // Constructors ---------------------------

    public AddViewClipReferenceJig(
        CadEnvironment environment,
        ProjectDocumentCommandParameters parameters,
        IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory,
        IConcurrentClipSourceBlockProvider clipSourceBlockProvider,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentDataCache<ISpaceDwgViewData> viewDataCache,
        ViewId sourceViewId,
        Position3D insertPosition)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
        Guard.ThrowIf.Argument.IsNull(parameters);
        Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory);
        Guard.ThrowIf.Argument.IsNull(clipSourceBlockProvider);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(viewDataCache);

        _parameters = parameters;
        _eventPublisher = eventPublisher;
        _clipSourceBlockProvider = clipSourceBlockProvider;
        _sourceViewId = sourceViewId;
        _viewDataCache = viewDataCache;
        _insertPosition = insertPosition;

        // The jig is owned by this instance and disposed in FreeManagedResources.
        _jig = environment.JigFactory.Create<JigSpaceViewEntity>();

        _databaseProvider = new PredefinedDatabaseProvider(parameters.Document.Database);
        _jigRepresentation = new ViewClipReferenceJigRepresentation(
            parameters.DwgViewDataEntry,
            clipSourceBlockProvider,
            sourceViewId,
            insertPosition);
        _mediator = viewRepresentationMediatorFactory.Create(_jigRepresentation);
    }

    // Methods --------------------------------

    public bool TryBuildClipZone(
        CadEnvironment environment,
        CadDocumentCookie documentCookie,
        [MaybeNullWhen(returnValue: false)]
        out ClipZoneDefinition clipZone)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
        Guard.ThrowIf.Argument.IsNull(documentCookie);

        // Cancelling the picking leaves clipZone null. The contour returned here is the
        // representation's own Points list, not a copy.
        if (!TryAcquireContour(documentCookie, out var contour))
        {
            clipZone = null;
            return false;
        }

        clipZone = BuildClipZone(environment, contour);
        return true;
    }

    protected override void FreeManagedResources()
    {
        _jig.Dispose();
    }

    // Auxiliary methods - clip contour point picking -------

    private bool TryAcquireContour(
        CadDocumentCookie documentCookie,
        [MaybeNullWhen(returnValue: false)]
        out IReadOnlyList<Position3D> contour)
    {
        var progression = _jigRepresentation.Points;
        // Clearing first makes every run start from an empty contour, even on a reused instance.
        progression.Clear();

        while (true)
        {
            // Snapshot taken before the drag; the preview callback appends the cursor point beyond
            // this count.
            var committedCount = progression.Count;
            var result = AcquireNextPoint(documentCookie, committedCount, out var acquiredPoint);
            // The trailing cursor point is removed before the result is handled, so the branches
            // below see only committed points.
            DropCursorPoint(committedCount);

            if (result.DragStatus == DragStatus.Normal)
            {
                // the acquired point is pinned onto the insertion elevation

                progression.Add(PinToInsertPlane(acquiredPoint));
            }
            else if (result.PromptKeyword == RemoveLastKeyword)
            {
                // The keyword is offered only when committedCount is above zero, so the list is
                // never empty here.
                progression.RemoveAt(progression.Count - 1);
            }
            else if (result.DragStatus == DragStatus.Cancel)
            {
                contour = null;
                return false;
            }
            else if (result.DragStatus == DragStatus.Exit)
            {
                // On exit the contour is validated in coordinates relative to the insertion
                // position. An invalid contour is reported and the loop goes on with its points
                // kept, so the user can fix it. Any other drag status simply prompts again.
                if (!ClipContourGeometry.TryGetContourValidationError(ToLocalContour(progression.ToReadOnly()), out var validationError))
                {
                    break;
                }

                _eventPublisher.PublishNotification(
                    validationError.ToMessage(),
                    NotificationLevel.Error);
            }
        }

        contour = progression;
        return true;
    }

    private DragResult AcquireNextPoint(
        CadDocumentCookie documentCookie,
        int committedCount,
        out Position3D acquiredPoint)
    {
        // The same scale is used for every prompt.
        var scale = _parameters.DwgViewDataEntry.GetDwgScaleOrDefault();
        // The first prompt offers no keyword because there is nothing to remove yet.
        var keywords = committedCount == 0
            ? Array.Empty<PromptKeyword>()
            : new[] { RemoveLastKeyword };

        // The sampler captures committedCount so it knows where the cursor point belongs.
        var processPreviewPointAction = CreatePreviewSampler(committedCount);

        MonitorData data;
        if (committedCount == 0)
        {
            return _jig.AcquirePoint(
                documentCookie,
                scale,
                new DragPrompt(Strings.SpecifyFirstClipZonePoint, keywords),
                JigCursorType.Rectangular,
                PointInputControls,
                processPreviewPointAction,
                out acquiredPoint,
                out data);
        }

        // The cursor point was dropped after the previous drag, so [^1] is the last committed
        // point, used as the base point.
        var basePoint = _jigRepresentation.Points[^1];

        return _jig.AcquirePoint(
            documentCookie,
            scale,
            basePoint,
            new DragPrompt(Strings.SpecifyNextClipZonePoint, keywords),
            JigCursorType.Rectangular,
            PointInputControls,
            processPreviewPointAction,
            out acquiredPoint,
            out data);
    }

    /// <summary>
    /// Called on each cursor move: it sets up the preview entity when needed, then updates the
    /// trailing cursor point.
    /// </summary>
    private Action<JigSpaceViewEntity, Position3D, MonitorData> CreatePreviewSampler(int committedCount)
    {
        return (entity, point, _) =>
        {
            entity.SetupEntityIfNeeded(_databaseProvider, _mediator);

            // show the live contour preview - the committed points followed by the cursor point

            TrackCursorPoint(committedCount, PinToInsertPlane(point));
        };
    }

    /// <summary>
    /// With 2 committed points, the first move appends the cursor point at index 2 (Count 3). Later
    /// moves overwrite index 2.
    /// </summary>
    private void TrackCursorPoint(int committedCount, Position3D pinnedPoint)
    {
        var progression = _jigRepresentation.Points;
        if (progression.Count == committedCount)
        {
            progression.Add(pinnedPoint);
        }
        else
        {
            progression[^1] = pinnedPoint;
        }
    }

    /// <summary>
    /// Removes the cursor point only if a preview call added one. With 2 committed and Count 3 it
    /// removes index 2; with Count 2 nothing changes.
    /// </summary>
    private void DropCursorPoint(int committedCount)
    {
        if (_jigRepresentation.Points.Count > committedCount)
        {
            _jigRepresentation.Points.RemoveAt(_jigRepresentation.Points.Count - 1);
        }
    }

    // Auxiliary methods - clip zone building ---------------

    private ClipZoneDefinition BuildClipZone(
        CadEnvironment environment,
        IReadOnlyList<Position3D> contour)
    {
        // X and Y keep their picked world values; only Z is replaced by the clip zone bottom.
        var (bottomZ, height) = GetClipZoneVerticalExtent(environment);
        var localContour = SeatOnBottom(contour, bottomZ);

        return new ClipZoneDefinition(localContour, height);
    }

    private static ConstantList<Position3D> SeatOnBottom(
        IReadOnlyList<Position3D> contour,
        Meter bottomZ)
    {
        var builder = ConstantList.CreateBuilder<Position3D>(contour.Count);
        foreach (var point in contour)
        {
            builder.Add(new Position3D(point.X, point.Y, bottomZ));
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Pinning keeps every contour point coplanar at the insertion elevation, whatever Z the cursor
    /// reports.
    /// </summary>
    private Position3D PinToInsertPlane(Position3D point)
    {
        return new Position3D(point.X, point.Y, _insertPosition.Z);
    }

    // Auxiliary methods - contour conversion ---------------

    internal ConstantList<Position3D> ToLocalContour(ReadOnlyList<Position3D> contour)
    {
        // Each point is shifted by the insertion position. With insertion (10, 5, 2), the point
        // (12, 8, 2) becomes (2, 3, 0).
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));

        var builder = ConstantList.CreateBuilder<Position3D>(contour.Count);
        foreach (var point in contour)
        {
            builder.Add(new Position3D(
                point.X - _insertPosition.X,
                point.Y - _insertPosition.Y,
                point.Z - _insertPosition.Z));
        }

        return builder.MoveToConstant();
    }

    // Auxiliary methods - vertical extent of the referenced view content

    private (Meter BottomZ, Length Height) GetClipZoneVerticalExtent(CadEnvironment environment)
    {
        // Without a source block, the zone starts at the insertion elevation with height
        // Length.MinValue.
        if (!_clipSourceBlockProvider.TryGetSourceBlock(
                environment.CadDatabaseProvider,
                environment.OpenCadObjectService,
                _sourceViewId,
                out var sourceBlock))
        {
            return (_insertPosition.Z, Length.MinValue);
        }

        // The block is opened read-only and released when the method returns.
        using var block = environment.OpenCadObjectService.OpenOrThrow<IDbBlockTableRecord>(
            sourceBlock.BlockTableRecordId,
            OpenMode.ForRead);

        var extents = block.Object.GetGeomExtents();
        // Extents with min above max on any axis are treated the same as missing extents.
        if (extents is null || IsInverted(extents))
        {
            // the source model space is empty - there is no content to filter by the clip zone

            return (_insertPosition.Z, Length.MinValue);
        }

        // the source content extents are scaled by the inverse DWG scale and the source content scale

        var unitFromDwgScale = 1.0 / (double)_parameters.DwgViewDataEntry.GetDwgScaleOrDefault();
        var sourceContentScale = ClipContentScale.FromDocumentScale(sourceBlock.SourceDocumentScale);
        // The factor is the inverse DWG scale times the content scale. A DWG scale of 50 with a
        // content scale of 1 multiplies the extents by 0.02.
        var contentExtents = extents.ToBoundingBox(unitFromDwgScale * (double)sourceContentScale);

        // a projection view ignores its content extents along the vertical axis

        Meter minZ, maxZ;
        // For a projection view, minZ and maxZ are zero, so the height is just twice the gap and
        // the bottom lies one gap below the insertion elevation.
        if (IsSourceProjectionView())
        {
            minZ = maxZ = Meter.Zero;
        }
        else
        {
            minZ = contentExtents.Min.Z;
            maxZ = contentExtents.Max.Z;
        }

        // a vertical gap below and above the content

        var halfHeight = ClipZoneHeight.SourceContentVerticalGap.Meter;
        // With minZ −1, maxZ 3 and a gap of 0.5, the height is 3 − (−1) + 1 = 5, and the bottom
        // lies at insertion Z − 1.5.
        var height = Length.CreateOrThrow(maxZ - minZ + halfHeight * 2);

        // the bottom of the clip zone lies the gap below the content

        return (_insertPosition.Z + minZ - halfHeight, height);
    }

    /// <summary>
    /// Checks each axis separately; one inverted axis is enough.
    /// </summary>
    private static bool IsInverted(DbExtents extents)
    {
        return extents.Min.X > extents.Max.X
            || extents.Min.Y > extents.Max.Y
            || extents.Min.Z > extents.Max.Z;
    }
}
