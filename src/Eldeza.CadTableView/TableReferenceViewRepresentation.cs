#region

using Eldeza.CadViewDocuments;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataProvider;

#endregion

namespace Eldeza.CadTableView;

/// <summary>
/// Represents a placed table reference within a specific product view.
/// <para>Derives the table from the renderable content of its source view.</para>
/// </summary>
public sealed class TableReferenceViewRepresentation
    : PlacedTableViewRepresentationBase<ITableReferenceData, ViewId>, ITableSourceViewRepresentation
{
    internal TableReferenceViewRepresentation(
        IConcurrentEventPublisher eventPublisher,
        IDataCacheEntry<ITableReferenceData> familyDataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
        IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator,
        ITableBlockPreparer<ViewId> blockPreparer)
        : base(eventPublisher, familyDataCache, dwgViewData, scalingMatrixCalculator, blockPreparer)
    {
        // The base constructor has already received these arguments; these checks still throw for
        // a null argument here.
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(familyDataCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
        Guard.ThrowIf.Argument.IsNull(blockPreparer);
    }

    /// <inheritdoc/>
    public ViewId SourceViewId => DataCacheSlice?.SourceViewId ?? ViewId.Empty;

    /// <summary>
    /// Extracts the source identifier from the reference table data.
    /// </summary>
    /// <param name="data">The reference table data.</param>
    /// <returns>
    /// The renderable source view identifier, or an empty identifier when it is not set.
    /// </returns>
    protected override ViewId GetTableSource(ITableReferenceData data)
    {
        // Any source view identifier is passed through unchanged, the empty one included; this
        // method does not check that the view exists.
        Guard.ThrowIf.Argument.IsNull(data);
        return data.SourceViewId;
    }
}
