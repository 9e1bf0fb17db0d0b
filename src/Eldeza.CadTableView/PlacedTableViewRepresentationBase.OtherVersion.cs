/*
 * Displays a placed table either as a mirror of a block table record or as an error frame with a
 * text label, and persists the mirrored block between drawing loads. InvalidateCadPartsImpl asks
 * the block preparer for a block built from the family id and the current data cache slice. It
 * then records the returned block id, plus a label when the block is unavailable. DwgIn restores
 * the block id from a hard pointer and DwgOut writes it back. CreateGraphic turns those two fields
 * into a frame, a mirror or nothing. Bounds and snap points are read from the cached draw state,
 * and erasing the object publishes a family erase event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

/// <summary>
/// TData carries the placed table's data and must be a reference type implementing
/// IPlacedTableData.
/// </summary>
public abstract class PlacedTableViewRepresentationBase<TData> : SpaceViewRepresentationWithCustomGrips<TData, DefaultCustomGripData>
    where TData : class, IPlacedTableData
{
    /// <summary>
    /// DwgIn and DwgOut both use this key, so changing it breaks reading of previously saved
    /// pointers.
    /// </summary>
    private const string MirrorBlockTableRecordHardPointerName = "TableMirrorId";
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;
    private readonly IPlacedTableBlockPreparer<TData> _blockPreparer;
    /// <summary>
    /// Labels are built once per distinct label text and reused, so switching between the same
    /// reasons does not create new MText labels.
    /// </summary>
    private readonly Dictionary<string, ViewReferenceErrorLabel> _frameLabels = new();
    
    // This is volatile because it may be written and then read on different threads
    // (e.g. in GetBoundBox or SubGetOsnapPoints), so a memory barrier is needed.
    private volatile PlacedTableDrawState? _state;

    /// <summary>
    /// A null value selects mirror mode, and any non-null text selects frame mode.
    /// </summary>
    private string? _frameLabelText;
    /// <summary>
    /// ObjectId.Null means there is no block to mirror, and DwgOut writes it unchanged in that
    /// case.
    /// </summary>
    private ObjectId _blockTableRecordId = ObjectId.Null;

    protected PlacedTableViewRepresentationBase(
        IConcurrentEventPublisher eventPublisher,
        IDataCacheEntry<TData> familyDataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
        IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator,
        IPlacedTableBlockPreparer<TData> blockPreparer)
        : base(eventPublisher, familyDataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(familyDataCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
        Guard.ThrowIf.Argument.IsNull(blockPreparer);

        _eventPublisher = eventPublisher;
        _scalingMatrixCalculator = scalingMatrixCalculator;
        _blockPreparer = blockPreparer;
        
        // The id always wraps the cache entry's id as a family id, which is why later calls can
        // rely on Id.GetFamilyId().
        Id = ProductInstanceOrFamilyId.CreateAsFamilyId(familyDataCache.Id);
    }

    public sealed override ProductInstanceOrFamilyId Id { get; }

    /// <summary>
    /// The transformation is available only while a data cache slice exists, and it is taken
    /// directly from that slice.
    /// </summary>
    protected sealed override bool TryGetTransformation([MaybeNullWhen(false)] out TransformationMatrix transformation)
    {
        if (DataCacheSlice is { } dataCacheSlice)
        {
            transformation = dataCacheSlice.Transformation;
            return true;
        }

        transformation = null;

        return false;
    }

    protected sealed override void InvalidateCadPartsImpl(CadController cadController)
    {
        // Without a slice there is nothing to prepare, so the current block id and label stay as
        // they were.
        if (DataCacheSlice is not { } dataCacheSlice)
        {
            return;
        }
        
        var preparedBlock = _blockPreparer.PrepareBlock(cadController, Id.GetFamilyId(), dataCacheSlice);

        // An unavailable reason switches to frame mode but still keeps the returned block id,
        // because the frame is sized from that block's bounds.
        if (preparedBlock.TryGetUnavailableReason(out var reason))
        {
            ShowFrame(ToFrameLabel(reason), preparedBlock.BlockTableRecordId);
        }
        else
        {
            ShowMirror(preparedBlock.BlockTableRecordId);
        }
    }

    public sealed override void DwgIn(IIdReader idReader)
    {
        Guard.ThrowIf.Argument.IsNull(idReader);
        
        // A missing or null pointer leaves the current state untouched instead of clearing it.
        if (idReader.TryGetHardPointer(MirrorBlockTableRecordHardPointerName, out var blockTableRecordId)
            && !blockTableRecordId.IsNull)
        {
            // A loaded object always starts in mirror mode, because no label text is persisted.
            ShowMirror(blockTableRecordId);
        }
    }

    public sealed override void DwgOut(IIdWriter idWriter)
    {
        Guard.ThrowIf.Argument.IsNull(idWriter);
        
        // Only the block id is saved, so frame mode is rebuilt on the next invalidation rather
        // than read from the file.
        idWriter.AddHardPointer(MirrorBlockTableRecordHardPointerName, _blockTableRecordId);
    }

    public sealed override Position3D[] SubGetOsnapPoints(
        EntityController entityController,
        OsnapMode osnapMode,
        GsMarker gsSelectionMark,
        Position3D pickPoint,
        Position3D lastPoint,
        in TransformationMatrixStruct worldToDisplayTransformation)
    {
        // The snap points are the corners of the local bounding box, and every other argument is
        // ignored. An empty array is returned when there is no state, no box, or a box that is
        // None.
        return _state is not { BoundBox: {} localBoundBox } || localBoundBox.IsNone()
            ? Array.Empty<Position3D>()
            : localBoundBox.GetCorners();
    }

    public sealed override BoundingBox3D GetBoundBox()
    {
        // Returns BoundingBox3D.None until a draw state is available.
        return _state?.BoundBox ?? BoundingBox3D.None;
    }

    public sealed override DrawableAttributes SubSetAttributes()
    {
        return DrawableAttributes.Select;
    }

    public sealed override void PreErase(bool erasing)
    {
        // Nothing is published when erasing is false.
        if (!erasing)
        {
            return;
        }
        
        _eventPublisher.Publish(
            typeof(EraseEventArgs),
            new EraseFamilyEventArgs(Id.GetFamilyId()));
    }

    private void ShowMirror(ObjectId blockTableRecordId)
    {
        _blockTableRecordId = blockTableRecordId;
        _frameLabelText = null;
    }
    
    private void ShowFrame(string labelText, ObjectId blockTableRecordId)
    {
        _blockTableRecordId = blockTableRecordId;
        _frameLabelText = labelText;
    }

    /// <summary>
    /// Maps each unavailable reason to its localized label text, and any unlisted enum value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private static string ToFrameLabel(PlacedTableUnavailableReason reason) => reason switch
    {
        PlacedTableUnavailableReason.ViewClipInvalid =>
            Strings.InvalidViewClipReferenceLabel,
        PlacedTableUnavailableReason.ProfileMissing =>
            Strings.ProfileNotFoundTableReferenceLabel,
        PlacedTableUnavailableReason.NotCaptured =>
            Strings.TemplateNotCapturedTableReferenceLabel,
        PlacedTableUnavailableReason.NoDocumentColumns =>
            Strings.NoDocumentColumnsTableReferenceLabel,
        PlacedTableUnavailableReason.SetMismatch =>
            Strings.DocumentationRegisterNotInSetLabel,
        PlacedTableUnavailableReason.TemplateTableNotFound =>
            Strings.DocumentationRegisterTemplateNotFoundLabel,
        _ => throw new ArgumentOutOfRangeException(nameof(reason), reason, null)
    };

    /// <summary>
    /// Returns None when there is no block id or the record cannot be opened for reading. A frame
    /// built in that case therefore gets its size from an empty box.
    /// </summary>
    private BoundingBox3D CalculateMirrorBoundBox(GraphicController graphicController)
    {
        if (_blockTableRecordId.IsNull
            || !graphicController.OpenCadObjectService.TryOpen(_blockTableRecordId, OpenMode.ForRead, out IDbBlockTableRecord? blockTableRecord))
        {
            return BoundingBox3D.None;
        }
        
        // The cookie is disposed when the method returns, after the bounds have been calculated.
        using var blockTableRecordCookie = blockTableRecord.ToCookie();

        var boundBoxCalculator = graphicController.BoundBoxCalculator;
        
        return boundBoxCalculator.Calculate(blockTableRecord);
    }

    /// <summary>
    /// Frame mode takes precedence. When a label is set, the frame is drawn even if a valid block
    /// id exists. When there is no label and no block id, the result is null.
    /// </summary>
    private TableGraphic? CreateGraphic(GraphicController graphicController)
    {
        if (_frameLabelText is { } labelText)
        {
            return FrameWithLabelGraphic.Create(
                ViewReferenceErrorFrame.Create(
                    CalculateMirrorBoundBox(graphicController),
                    GetOrCreateFrameLabel(graphicController.MTextCreator, labelText)));
        }
        
        if (!_blockTableRecordId.IsNull)
        {
            return new MirrorGraphic(
                CalculateMirrorBoundBox(graphicController),
                _blockTableRecordId);
        }

        return null;
    }

    /// <summary>
    /// Looks up the label by its text and adds it on first use, so each distinct text maps to one
    /// label instance.
    /// </summary>
    private ViewReferenceErrorLabel GetOrCreateFrameLabel(MTextCreator creator, string labelText)
    {
        if (!_frameLabels.TryGetValue(labelText, out var label))
        {
            label = ViewReferenceErrorLabel.Create(creator, labelText);
            _frameLabels.Add(labelText, label);
        }

        return label;
    }

    /// <summary>
    /// This is the common shape for drawable table content, and each variant decides how its own
    /// content is drawn.
    /// </summary>
    private abstract record TableGraphic(
        BoundingBox3D LocalBoundBox)
    {
        public abstract void Draw(
            IGiWorldDraw worldDraw,
            EntityController entityController);
    }

    /// <summary>
    /// Draws the referenced block through the entity's open-object service. The result of
    /// TryDrawBlockTableRecord is not checked.
    /// </summary>
    private sealed record MirrorGraphic(
        BoundingBox3D LocalBoundBox,
        ObjectId BlockTableRecordId)
        : TableGraphic(LocalBoundBox)
    {
        public override void Draw(
            IGiWorldDraw worldDraw,
            EntityController entityController)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw);
            
            worldDraw.TryDrawBlockTableRecord(entityController.OpenCadObjectService, BlockTableRecordId);
        }
    }

    private sealed record FrameWithLabelGraphic(
        BoundingBox3D LocalBoundBox,
        ViewReferenceErrorFrame Frame)
        : TableGraphic(LocalBoundBox)
    {
        public static FrameWithLabelGraphic Create(ViewReferenceErrorFrame frame)
        {
            Guard.ThrowIf.Argument.IsNull(frame);
            
            // The record's bounding box is the frame's own box, not the mirror box passed in when
            // the frame was created.
            return new(frame.FrameBox, frame);
        }

        public override void Draw(
            IGiWorldDraw worldDraw,
            EntityController entityController)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw);
            
            Frame.Draw(worldDraw);
        }
    }
    
    /// <summary>
    /// This snapshot bundles the transforms, the bounding box and the chosen graphic, so readers on
    /// other threads see one consistent set of values.
    /// </summary>
    private sealed record PlacedTableDrawState(
        TransformationMatrixStruct Transformation,
        TransformationMatrixStruct ScalingMatrix,
        BoundingBox3D BoundBox,
        TableGraphic Graphic);
}
