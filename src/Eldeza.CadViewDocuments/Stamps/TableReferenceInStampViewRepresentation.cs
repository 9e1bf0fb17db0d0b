/*
 * Specializes the table-in-stamp representation for table references. It also exposes the id of
 * the view that the reference points to, read from the cached family data.
 */
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Stamps;

internal sealed class TableReferenceInStampViewRepresentation : TableInStampViewRepresentation<ITableReferenceInStamp, ITableReferenceInStampData>, ITableSourceViewRepresentation
{
    internal TableReferenceInStampViewRepresentation(IConcurrentEventPublisher eventPublisher
        , IDataCacheEntry<ITableReferenceInStampData> familyDataCache
        , IDataCacheEntry<ISpaceDwgViewData> dwgViewData
        , IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator
        , ITableInStampDataCutter<ITableReferenceInStampData> cutter)
        : base(eventPublisher, familyDataCache, dwgViewData, scalingMatrixCalculator, cutter)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(familyDataCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
        Guard.ThrowIf.Argument.IsNull(cutter);
    }

    /// <summary>
    /// Falls back to `ViewId.Empty` when the slice, the family cache or the data is missing. The
    /// property therefore always yields a value.
    /// </summary>
    public ViewId SourceViewId => this.DataCacheSlice?.FamilyCache?.GetData()?.SourceViewId
        ?? ViewId.Empty;
}
