using System.Diagnostics.CodeAnalysis;
using Eldeza.CadGeometryConverters;
using Eldeza.CadViewEntities;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Cuts a document table on a drawing sheet — the part that does not depend on the
/// table kind. The sheets of the request do the cutting; the cut layout is enqueued
/// whenever it differs from the layout saved in the document.
/// </summary>
/// <typeparam name="TSource">
/// The kind of cell source which flows behind the cut's request.
/// </typeparam>
internal sealed class TableInStampCutter<TSource>
{
    private readonly IConcurrentStampPartsProvider _stampPartsProvider;
    private readonly ITableBlockPreparer<TSource> _blockPreparer;
    private readonly IConcurrentTableInStampLayoutWriter _layoutWriter;

    /// <summary>
    /// Initializes an instance which cuts one table with the manager members it uses.
    /// </summary>
    /// <param name="stampPartsProvider">Reads the placement of the stamp parts on the drawing sheet.</param>
    /// <param name="blockPreparer">
    /// Creates the drawing block of a table page.
    /// </param>
    /// <param name="layoutWriter">
    /// Receives the cut layout of the table, enqueued whenever it differs from the
    /// layout saved in the document.
    /// </param>
    public TableInStampCutter(
        IConcurrentStampPartsProvider stampPartsProvider,
        ITableBlockPreparer<TSource> blockPreparer,
        IConcurrentTableInStampLayoutWriter layoutWriter)
    {
        Guard.ThrowIf.Argument.IsNull(stampPartsProvider, nameof(stampPartsProvider));
        Guard.ThrowIf.Argument.IsNull(blockPreparer, nameof(blockPreparer));
        Guard.ThrowIf.Argument.IsNull(layoutWriter, nameof(layoutWriter));

        _stampPartsProvider = stampPartsProvider;
        _blockPreparer = blockPreparer;
        _layoutWriter = layoutWriter;
    }

    /// <summary>
    /// Cuts the table on <paramref name="cadController"/>'s sheet.
    /// </summary>
    /// <param name="tableData">
    /// The table record whose layout is compared against the cut one — enqueueing the
    /// cut layout is skipped when nothing changed.
    /// </param>
    /// <returns>
    /// <see langword="true"/> when the table could be cut; otherwise,
    /// <see langword="false"/>.
    /// </returns>
    public bool TryCut(
        CadController cadController,
        TableInStampCutRequest<TSource> request,
        ITableInStampData<ITableInStamp> tableData,
        PositiveScalar dwgScale,
        TransformationMatrixStruct documentScaling,
        [NotNullWhen(true)] out TableInStampCut? cut)
    {
        Guard.ThrowIf.Argument.IsNull(request, nameof(request));
        Guard.ThrowIf.Argument.IsNull(tableData, nameof(tableData));

        // The sheets drive the cutting and call back into SheetCutting for the frame, the page
        // blocks and the page placement; on failure the out value is left as the sheets set it and
        // nothing is enqueued.
        if (!request.Sheets.TryCut(new SheetCutting(this, request, dwgScale, documentScaling), cadController, request.Settings, out cut))
        {
            return false;
        }

        // The layout is queued only after a successful cut, and only when its overflow flag or any
        // part placement differs from what the table record holds, so an unchanged cut writes
        // nothing.
        EnqueueLayoutIfChanged(request.TableId, tableData, cut.Layout);
        return true;
    }

    /// <summary>
    /// Cuts the layout of the table through the sheets of <paramref name="request"/>.
    /// </summary>
    public TableInStampCutStatus CutLayout(
        ITableInStampMeasureCutting cutting, ViewId sheetId,
        TableInStampCutRequest<TSource> request, ITableInStampData<ITableInStamp> tableData)
    {
        Guard.ThrowIf.Argument.IsNull(cutting, nameof(cutting));
        Guard.ThrowIf.Argument.IsNull(request, nameof(request));
        Guard.ThrowIf.Argument.IsNull(tableData, nameof(tableData));

        return request.Sheets.CutLayout(new LayoutCutting(this, cutting, sheetId, request, tableData));
    }

    /// <summary>
    /// Whether every part in <paramref name="parts"/> is still in the place
    /// <paramref name="layout"/> holds for it.
    /// </summary>
    private static bool ArePlacementsOfParts(
        ConstantList<IDataCacheEntry<IStampData>> parts, TableInStampCutLayout layout)
    {
        // A different count means parts were added or removed since the layout was saved, so the
        // placements can no longer be matched by index.
        if (parts.Count != layout.PartPlacements.Count)
        {
            return false;
        }

        for (int i = 0; i < parts.Count; i++)
        {
            // A part whose cached data or family data is missing counts as moved, which forces the
            // layout to be queued again.
            IStamp? part = parts[i].GetData()?.FamilyCache?.GetData();

            // Parts are matched to placements by position, so the order of the record's parts has
            // to match the order of the layout's placements.
            if (part == null || !layout.IsPartInPlace(i, part))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Prepares the drawing block of the <paramref name="paging"/> page for
    /// <paramref name="request"/>'s source.
    /// </summary>
    /// <returns>
    /// <see langword="true"/> when the block was prepared; otherwise,
    /// <see langword="false"/>.
    /// </returns>
    private bool TryPrepareBlock(
        CadController cadController,
        TableInStampCutRequest<TSource> request,
        TablePaging paging,
        [NotNullWhen(true)] out TableBlock? tableBlock)
    {
        tableBlock = _blockPreparer.PrepareBlock(
            cadController, request.TableId, request.Source, paging);

        // Any status other than NotReady counts as prepared; the block is still handed out through
        // the out value when the result is false.
        return tableBlock.Block.Status != PlacedTableBlockStatus.NotReady;
    }

    /// <summary>
    /// Reads the inner frame of the stamp in <paramref name="cadController"/>'s sheet,
    /// scaled back by <paramref name="dwgScale"/>.
    /// </summary>
    private bool TryReadInnerFrame(
        CadController cadController, StampFrameFormat frameFormat, PositiveScalar dwgScale,
        [MaybeNullWhen(false)] out InnerFrame innerFrame)
    {
        innerFrame = default;

        if (!_stampPartsProvider.TryGetInnerFrame(cadController, frameFormat, out StampInnerFrame stampFrame))
        {
            return false;
        }

        // The frame points are scaled by the inverse of the drawing scale, so with a scale of 50 a
        // frame point at 500 becomes 10 in sheet units.
        double dwgScaleValue = 1 / (double)dwgScale;
        Position3D topLeft = stampFrame.TopLeft.ToPoint(dwgScaleValue);
        Position3D bottomRight = stampFrame.BottomRight.ToPoint(dwgScaleValue);

        // Y grows upward here: the top edge has the larger Y, so the height is top minus bottom; a
        // frame that is inverted or empty on either axis fails Distance creation and the read
        // fails.
        if (!Distance.TryCreate(bottomRight.X - topLeft.X, out Distance width)
            || !Distance.TryCreate(topLeft.Y - bottomRight.Y, out Distance height))
        {
            return false;
        }

        innerFrame = new InnerFrame(topLeft, new StampAreaSize(width, height));
        return true;
    }

    private void EnqueueLayoutIfChanged(
        FamilyId tableId, ITableInStampData<ITableInStamp> tableData, TableInStampCutLayout layout)
    {
        ITableInStamp? table = tableData.FamilyCache?.GetData();

        // A missing table record is treated as changed, so its layout is always queued.
        if (table != null
            && table.OverflowsFrame == layout.OverflowsFrame
            && ArePlacementsOfParts(tableData.Parts, layout))
        {
            return;
        }

        _layoutWriter.Enqueue(tableId, layout);
    }

    /// <summary>
    /// <see cref="ITableInStampSheetCutting"/> over the document sheet of
    /// <see cref="TableInStampCutter{TSource}.TryCut"/> — the request, drawing scale
    /// and document scaling flow behind it.
    /// </summary>
    private sealed class SheetCutting : ITableInStampSheetCutting
    {
        private readonly TableInStampCutter<TSource> _cutter;
        private readonly TableInStampCutRequest<TSource> _request;
        private readonly PositiveScalar _dwgScale;
        private readonly TransformationMatrixStruct _documentScaling;

        public SheetCutting(
            TableInStampCutter<TSource> cutter, TableInStampCutRequest<TSource> request,
            PositiveScalar dwgScale, TransformationMatrixStruct documentScaling)
        {
            Guard.ThrowIf.Argument.IsNull(cutter, nameof(cutter));
            Guard.ThrowIf.Argument.IsNull(request, nameof(request));

            _cutter = cutter;
            _request = request;
            _dwgScale = dwgScale;
            _documentScaling = documentScaling;
        }

        public bool TryReadInnerFrame(CadController cadController, StampFrameFormat frameFormat, out InnerFrame frame)
            => _cutter.TryReadInnerFrame(cadController, frameFormat, _dwgScale, out frame);

        public bool TryPrepareBlock(CadController cadController, TablePaging paging, out TableBlock? tableBlock)
        {
            Guard.ThrowIf.Argument.IsNull(paging, nameof(paging));

            return _cutter.TryPrepareBlock(cadController, _request, paging, out tableBlock);
        }

        /// <summary>
        /// Every page shares the document scaling given to TryCut; only the origin differs between
        /// pages.
        /// </summary>
        public TablePagePlacement PagePlacementAt(Position3D tableOrigin)
            => new(tableOrigin, _documentScaling);
    }

    /// <summary>
    /// <see cref="ITableInStampLayoutCutting"/> for
    /// <see cref="TableInStampCutter{TSource}.CutLayout"/> — the sheet and the table
    /// record flow behind it for the enqueue of a newly cut layout.
    /// </summary>
    private sealed class LayoutCutting : ITableInStampLayoutCutting
    {
        private readonly TableInStampCutter<TSource> _cutter;
        private readonly ITableInStampMeasureCutting _measureCutting;
        private readonly ViewId _sheetId;
        private readonly TableInStampCutRequest<TSource> _request;
        private readonly ITableInStampData<ITableInStamp> _tableData;

        public LayoutCutting(
            TableInStampCutter<TSource> cutter, ITableInStampMeasureCutting measureCutting,
            ViewId sheetId, TableInStampCutRequest<TSource> request, ITableInStampData<ITableInStamp> tableData)
        {
            Guard.ThrowIf.Argument.IsNull(cutter, nameof(cutter));
            Guard.ThrowIf.Argument.IsNull(measureCutting, nameof(measureCutting));
            Guard.ThrowIf.Argument.IsNull(request, nameof(request));
            Guard.ThrowIf.Argument.IsNull(tableData, nameof(tableData));

            _cutter = cutter;
            _measureCutting = measureCutting;
            _sheetId = sheetId;
            _request = request;
            _tableData = tableData;
        }

        public TableInStampCutStatus PutLayout(TableInStampCutLayout layout)
        {
            Guard.ThrowIf.Argument.IsNull(layout, nameof(layout));

            // The layout path reports Cut even when the layout was unchanged and nothing was
            // queued.
            _cutter.EnqueueLayoutIfChanged(_request.TableId, _tableData, layout);
            return TableInStampCutStatus.Cut;
        }

        /// <summary>
        /// The measure cutting gets the outer cutter, so it can run the same cutting on the measure
        /// database side.
        /// </summary>
        public TableInStampCutStatus CutInMeasureDatabase()
            => _measureCutting.Cut(_cutter, _sheetId, _request, _tableData);
    }
}
