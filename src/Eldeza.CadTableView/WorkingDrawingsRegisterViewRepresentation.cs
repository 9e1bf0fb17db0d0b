/*
 * Adapts working-drawings register data for display as a placed table in a CAD view. The base
 * class receives the event publisher, both data cache entries, the scaling calculator and the
 * block preparer. This class adds only the table source, which pairs the register's content with
 * its templates.
 */
using Eldeza.CadViewDocuments;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadTableView;

public sealed class WorkingDrawingsRegisterViewRepresentation : PlacedTableViewRepresentationBase<IWorkingDrawingsRegisterData, DocumentationRegisterFillEntries<WorkingDrawingsRegisterTemplateEntries>>
{
    /// <summary>
    /// The base constructor runs before these guards, so the base receives the arguments before
    /// they are checked for null.
    /// </summary>
    internal WorkingDrawingsRegisterViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IWorkingDrawingsRegisterData> familyDataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData, IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator, ITableBlockPreparer<DocumentationRegisterFillEntries<WorkingDrawingsRegisterTemplateEntries>> blockPreparer) : base(eventPublisher, familyDataCache, dwgViewData, scalingMatrixCalculator, blockPreparer)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(familyDataCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
        Guard.ThrowIf.Argument.IsNull(blockPreparer);
    }

    /// <summary>
    /// Builds a new fill-entries object on each call from the register's content and templates,
    /// checking data for null before either is read.
    /// </summary>
    protected override DocumentationRegisterFillEntries<WorkingDrawingsRegisterTemplateEntries> GetTableSource(IWorkingDrawingsRegisterData data)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        return new DocumentationRegisterFillEntries<WorkingDrawingsRegisterTemplateEntries>(data.Content, data.Templates);
    }
}
