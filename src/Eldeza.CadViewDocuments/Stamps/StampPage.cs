/*
 * Keeps one stamp's state in two stages. InvalidateCadParts asks the parts provider to prepare CAD
 * blocks for the frame and the requested table fills, storing the result as the CAD state.
 * InvalidateGraphicParts then lays out that state into a draw state, which Draw renders and
 * BoundBox reports. The frame and table block ids are written to and read from the drawing as hard
 * pointers. Both states sit in volatile fields and are replaced whole, never modified in place.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments.Stamps;

internal sealed class StampPage
{
    /// <summary>
    /// The table pointer name is the prefix followed by the table kind's storage key.
    /// </summary>
    private const string FrameBlockHardPointerName = "StampFrameBlockId";
    private const string SlotBlockHardPointerNamePrefix = "StampSlotBlockId_";

    private readonly IConcurrentStampPartsProvider _stampPartsProvider;
    /// <summary>
    /// Null until a layout succeeds, and again whenever the layout cannot open the frame block;
    /// BoundBox then returns None and Draw does nothing.
    /// </summary>
    private volatile StampDrawState? _drawState;
    private readonly StampTableFillState _fillState = new();
    private readonly StampLayout _layout = new();
    /// <summary>
    /// Starts as Empty and is reset to Empty whenever part preparation fails.
    /// </summary>
    private volatile StampCadState _cadState = StampCadState.Empty;

    public StampPage(IConcurrentStampPartsProvider stampPartsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(stampPartsProvider);

        _stampPartsProvider = stampPartsProvider;
    }

    public BoundingBox3D BoundBox => _drawState?.BoundBox ?? BoundingBox3D.None;

    public void InvalidateCadParts(
        CadController cadController,
        InstanceId stampId,
        StampFrameFormat frameFormat,
        ConstantList<StampTableKind> tables,
        DocumentationSheetStampSources sheetSources,
        StampSourceTexts stampTexts)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(tables.IsValid);

        // Requests are marked applied only after TryPrepareParts succeeds; on failure MarkApplied
        // is not called.
        StampTableRequests fillRequests = _fillState.CollectChanges(tables, sheetSources, stampTexts);
        if (!_stampPartsProvider.TryPrepareParts(cadController, stampId, frameFormat, fillRequests.Requests, out StampParts? parts))
        {
            // A failed preparation discards earlier parts, so the next InvalidateGraphicParts
            // works from StampParts.Empty.
            _cadState = StampCadState.Empty;
            return;
        }

        _fillState.MarkApplied(fillRequests.Requests);
        _cadState = new(parts, fillRequests.TablesWithMissingTemplate);
    }

    public void InvalidateGraphicParts(GraphicController graphicController, TransformationMatrixStruct framePlacement, PositiveScalar dwgScale)
    {
        (StampParts parts, ConstantSet<StampTableKind> tablesWithMissingTemplate) = _cadState;
        // The CAD state is deconstructed once, so the parts and the missing-template set come from
        // the same snapshot even if _cadState is replaced meanwhile.
        _drawState = _layout.Create(graphicController, parts, tablesWithMissingTemplate, framePlacement, dwgScale);
    }

    public void Draw(IGiWorldDraw worldDraw, OpenCadObjectService openCadObjectService)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        _drawState?.Draw(worldDraw, openCadObjectService);
    }

    public void DwgIn(IIdReader idReader)
    {
        Guard.ThrowIf.Argument.IsNull(idReader);

        // Without a stored frame pointer the current CAD state is left unchanged.
        if (!idReader.TryGetHardPointer(FrameBlockHardPointerName, out ObjectId frameBlockId))
            return;

        ConstantList<StampTablePart>.Builder tables = ConstantList.CreateBuilder<StampTablePart>();
        // Every known table kind is probed by its pointer name, and kinds with no stored pointer
        // are left out of the restored parts.
        foreach (StampTableKind table in StampTableKind.All)
            if (idReader.TryGetHardPointer(getSlotBlockHardPointerName(table), out ObjectId blockId))
                tables.Add(new(table, blockId));

        // Missing-template information is not saved to the drawing, so restored state starts with
        // an empty set.
        _cadState = new(new(frameBlockId, tables.MoveToConstant()), ConstantSet<StampTableKind>.Empty);
    }

    public void DwgOut(IIdWriter idWriter)
    {
        Guard.ThrowIf.Argument.IsNull(idWriter);

        var (parts, _) = _cadState;
        // The frame pointer is written whatever the state holds, and DwgIn depends on it to decide
        // whether to restore anything.
        idWriter.AddHardPointer(FrameBlockHardPointerName, parts.FrameBlockId);
        foreach (StampTablePart table in parts.Tables)
            idWriter.AddHardPointer(getSlotBlockHardPointerName(table.Table), table.BlockId);
    }

    private static string getSlotBlockHardPointerName(StampTableKind table) =>
        SlotBlockHardPointerNamePrefix + table.StorageKey;

    private sealed record StampCadState(
        StampParts Parts,
        ConstantSet<StampTableKind> TablesWithMissingTemplate)
    {
        public static readonly StampCadState Empty = new(StampParts.Empty, ConstantSet<StampTableKind>.Empty);
    }
}
