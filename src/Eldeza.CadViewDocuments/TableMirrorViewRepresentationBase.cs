/*
 * Displays a placed table either as a mirror of a CAD block table record or, when the table cannot
 * be produced, as a frame with an error label. InvalidateCadPartsImpl asks the subclass to prepare
 * the block. It then records the block record id and, when the table is unavailable, a label text.
 * DwgIn and DwgOut persist that id under a hard pointer name the subclass chooses. CreateGraphic
 * turns the recorded id and label into a TableGraphic, and the snapshot held in _state supplies
 * the bound box and snap points. Erasing the representation publishes a family erase event.
 */
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments;

public abstract partial class TableMirrorViewRepresentationBase<TData>
    : SpaceViewRepresentationWithCustomGrips<TData, DefaultCustomGripData>
    where TData : class, IDrawableObjectData
{
    /// <summary>
    /// Caches one label object per distinct label text, so repeated frames showing the same reason
    /// reuse the label created through the MText creator.
    /// </summary>
    private readonly Dictionary<string, ViewReferenceErrorLabel> _frameLabels = new();
    private readonly IConcurrentEventPublisher _eventPublisher;
    private ObjectId _blockTableRecordId = ObjectId.Null;
    /// <summary>
    /// Readers copy this field once; because it is volatile and holds an immutable record, a reader
    /// sees either the whole previous snapshot or the whole new one.
    /// </summary>
    private volatile TableMirrorDrawState _state;
    /// <summary>
    /// A non-null value selects the frame graphic over the mirror; ShowMirror clears it.
    /// </summary>
    private string _frameLabelText;

    protected TableMirrorViewRepresentationBase(
        IConcurrentEventPublisher eventPublisher,
        IDataCacheEntry<TData> familyDataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
        : base(eventPublisher, familyDataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(familyDataCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        
        _eventPublisher = eventPublisher;

        // The representation is keyed by the family rather than an instance, using the cache
        // entry's id; PreErase relies on this to obtain the family id.
        Id = ProductInstanceOrFamilyId.CreateAsFamilyId(familyDataCache.Id);
    }

    public override sealed ProductInstanceOrFamilyId Id { get; }

    protected abstract string MirrorBlockTableRecordHardPointerName { get; }

    protected override sealed void InvalidateCadPartsImpl(CadController cadController)
    {
        // When the subclass cannot prepare a block, the previously recorded id and label stay as
        // they were.
        if (!TryPrepareBlock(cadController, out var tableBlock))
        {
            return;
        }

        if (tableBlock.TryGetUnavailableReason(out var reason))
        {
            // The id is still stored so the frame can size itself from the block's bounds and so
            // DwgOut keeps writing it.
            ShowFrame(ToFrameLabel(reason), tableBlock.BlockTableRecordId);
        }
        else
        {
            ShowMirror(tableBlock.BlockTableRecordId);
        }
    }

    public override sealed void DwgIn(IIdReader idReader)
    {
        Guard.ThrowIf.Argument.IsNull(idReader);
        
        // A missing pointer or a null id leaves the current state untouched; a loaded id switches
        // to the mirror and drops any label.
        if (idReader.TryGetHardPointer(MirrorBlockTableRecordHardPointerName, out var blockTableRecordId) && !blockTableRecordId.IsNull)
        {
            ShowMirror(blockTableRecordId);
        }
    }

    public override sealed void DwgOut(IIdWriter idWriter)
    {
        Guard.ThrowIf.Argument.IsNull(idWriter);
        
        // Writes the id even when it is ObjectId.Null, for example before any block has been
        // prepared or loaded.
        idWriter.AddHardPointer(MirrorBlockTableRecordHardPointerName, _blockTableRecordId);
    }

    public override sealed Position3D[] SubGetOsnapPoints(
        EntityController entityController,
        OsnapMode osnapMode,
        GsMarker gsSelectionMark,
        Position3D pickPoint,
        Position3D lastPoint,
        in TransformationMatrixStruct worldToDisplayTransformation)
    {
        // Copy the field once so the null check and GetCorners use the same snapshot even if
        // another thread replaces _state in between.
        var state = _state;

        return state is not null && !state.BoundBox.IsNone() ? state.BoundBox.GetCorners() : Array.Empty<Position3D>();
    }

    public override sealed BoundingBox3D GetBoundBox()
    {
        return _state?.BoundBox ?? BoundingBox3D.None;
    }

    public override sealed DrawableAttributes SubSetAttributes()
    {
        return DrawableAttributes.IsCompoundObject;
    }

    public override sealed void PreErase(bool erasing)
    {
        if (!erasing)
        {
            return;
        }
        
        // Published under the base EraseEventArgs type so subscribers to general erase events
        // receive the family-specific arguments.
        _eventPublisher.Publish(typeof(EraseEventArgs), new EraseFamilyEventArgs(Id.GetFamilyId()));
    }
    
    protected abstract bool TryPrepareBlock(CadController cadController, out PlacedTableBlock tableBlock);

    protected abstract TransformationMatrixStruct GetScalingMatrix();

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
    
    private static string ToFrameLabel(PlacedTableUnavailableReason reason)
    {
        // Any reason not listed throws, so a new enum value needs a label here before it can be
        // shown.
        return reason switch
        {
            PlacedTableUnavailableReason.SourceViewNotFound => Strings.InvalidViewClipReferenceLabel,
            PlacedTableUnavailableReason.ProfileNotFound => Strings.ProfileNotFoundTableReferenceLabel,
            PlacedTableUnavailableReason.TemplateNotCaptured => Strings.TemplateNotCapturedTableReferenceLabel,
            PlacedTableUnavailableReason.NoDocumentColumns => Strings.NoDocumentColumnsTableReferenceLabel,
            PlacedTableUnavailableReason.DocumentationRegisterNotInSet => Strings.DocumentationRegisterNotInSetLabel,
            PlacedTableUnavailableReason.DocumentationRegisterTemplateNotFound => Strings.DocumentationRegisterTemplateNotFoundLabel,
            _ => throw new ArgumentOutOfRangeException(nameof(reason), reason, null)
        };
    }

    private BoundingBox3D CalculateMirrorBoundBox(GraphicController graphicController)
    {
        // Short-circuits, so a null id never reaches TryOpen; both a null id and a failed open
        // yield BoundingBox3D.None.
        if (_blockTableRecordId.IsNull
            || !graphicController.OpenCadObjectService.TryOpen<IDbBlockTableRecord>(_blockTableRecordId, OpenMode.ForRead, out var blockTableRecord))
        {
            return BoundingBox3D.None;
        }

        // Declared with using so it is disposed when the method returns, after Calculate has read
        // the record.
        using var blockTableRecordCookie = blockTableRecord.ToCookie();

        var boundBoxCalculator = graphicController.BoundBoxCalculator;

        return boundBoxCalculator.Calculate(blockTableRecord);
    }

    private TableGraphic CreateGraphic(GraphicController graphicController)
    {
        // Label text wins over the mirror; the frame is built around the mirror's bounds, which
        // are None if the record cannot be opened.
        if (_frameLabelText is { } labelText)
        {
            return FrameWithLabelGraphic.Create(ViewReferenceErrorFrame.Create(CalculateMirrorBoundBox(graphicController), GetOrCreateFrameLabel(graphicController.MTextCreator, labelText)));
        }
        
        // Returns null when neither a label nor an id is recorded, so callers must handle having
        // no graphic.
        return (!_blockTableRecordId.IsNull) ? new MirrorGraphic(CalculateMirrorBoundBox(graphicController), _blockTableRecordId) : null;
    }
    
    private ViewReferenceErrorLabel GetOrCreateFrameLabel(MTextCreator creator, string labelText)
    {
        // Example: two invalidations reporting ProfileNotFound look up the same text, and the
        // second reuses the label created by the first.
        if(!_frameLabels.TryGetValue(labelText, out var frameLabel))
        {
            frameLabel = ViewReferenceErrorLabel.Create(creator, labelText);
            
            _frameLabels.Add(labelText, frameLabel);
        }

        return frameLabel;
    }
    
    private abstract record TableGraphic(BoundingBox3D LocalBoundBox)
    {
        public abstract void Draw(IGiWorldDraw worldDraw, EntityController entityController);
    }
    
    private sealed record MirrorGraphic(BoundingBox3D LocalBoundBox, ObjectId BlockTableRecordId)
        : TableGraphic(LocalBoundBox)
    {
        public override void Draw(IGiWorldDraw worldDraw, EntityController entityController)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw);

            worldDraw.TryDrawBlockTableRecord(entityController.OpenCadObjectService, BlockTableRecordId);
        }
    }

    private sealed record FrameWithLabelGraphic(BoundingBox3D LocalBoundBox, ViewReferenceErrorFrame Frame)
        : TableGraphic(LocalBoundBox)
    {
        public override void Draw(IGiWorldDraw worldDraw, EntityController entityController)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw);

            Frame.Draw(worldDraw);
        }

        public static FrameWithLabelGraphic Create(ViewReferenceErrorFrame frame)
        {
            Guard.ThrowIf.Argument.IsNull(frame);

            // The graphic's local box is the frame's own box, not the mirror box that was passed
            // in to build the frame.
            return new FrameWithLabelGraphic(frame.FrameBox, frame);
        }
    }
    
    /// <summary>
    /// Bundles the transformations, bound box and graphic so they are replaced together as one
    /// immutable value through _state.
    /// </summary>
    private sealed record TableMirrorDrawState(
        TransformationMatrixStruct Transformation,
        TransformationMatrixStruct ScalingMatrix,
        BoundingBox3D BoundBox,
        TableGraphic Graphic);
}
