/*
 * Base for table views placed in a drawing, which seals the hooks of
 * TableMirrorViewRepresentationBase. The transformation is read from the cached data slice. The
 * block is built by the injected preparer from a source that the subclass derives from that slice,
 * paged by the slice's pagination. The scaling matrix comes from the drawing view's document
 * scale. A subclass only has to supply GetTableSource. While DataCacheSlice is null, both Try
 * hooks return false and produce no value.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.Tables;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

public abstract class PlacedTableViewRepresentationBase<TData, TSource>
    : TableMirrorViewRepresentationBase<TData>
    where TData : class, IPlacedTableData
{
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;
    /// <summary>
    /// Turns a table source into a placed table block; TryPrepareBlock keeps only the Block part of
    /// its result.
    /// </summary>
    private readonly ITableBlockPreparer<TSource> _blockPreparer;

    protected PlacedTableViewRepresentationBase(
        IConcurrentEventPublisher eventPublisher,
        IDataCacheEntry<TData> familyDataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
        IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator,
        ITableBlockPreparer<TSource> blockPreparer)
        : base(eventPublisher, familyDataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(familyDataCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
        Guard.ThrowIf.Argument.IsNull(blockPreparer);

        _scalingMatrixCalculator = scalingMatrixCalculator;
        _blockPreparer = blockPreparer;
    }

    /// <summary>
    /// The fixed key that names the mirror block record pointer is excluded from localization.
    /// </summary>
    [Localizable(false)]
    protected sealed override string MirrorBlockTableRecordHardPointerName => "TableMirrorId";

    /// <summary>
    /// Called only when a data slice is present, to turn that slice into the preparer's input.
    /// </summary>
    protected abstract TSource GetTableSource(TData data);

    protected sealed override bool TryGetTransformation(
        [MaybeNullWhen(false)] out TransformationMatrix transformation)
    {
        if (DataCacheSlice is { } data)
        {
            transformation = data.Transformation;
            return true;
        }

        transformation = null;
        return false;
    }

    protected sealed override bool TryPrepareBlock(
        CadController cadController,
        out PlacedTableBlock tableBlock)
    {
        // With no cached data the block is left default and the method returns false, so callers
        // must check the result before using tableBlock.
        if (DataCacheSlice is not { } data)
        {
            tableBlock = default;
            return false;
        }

        // The family id, the subclass's source and a flow of the data's pagination go to the
        // preparer together in one call.
        tableBlock = _blockPreparer.PrepareBlock(
            cadController,
            Id.GetFamilyId(),
            GetTableSource(data),
            TablePaging.Flow(data.Pagination))
            .Block;

        return true;
    }

    /// <summary>
    /// Recomputed on every call from the view's document scale, or its default when none is set.
    /// </summary>
    protected sealed override TransformationMatrixStruct GetScalingMatrix()
        => _scalingMatrixCalculator.Calculate(DwgViewDataEntry.GetDocumentScaleOrDefault());
}
