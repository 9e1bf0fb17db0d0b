/*
 * Concrete placed table view for the reference and attached documents register. The base class
 * handles the transformation, the block preparation and the scaling. This class only packs the
 * register data's content and templates into the fill entries that its block preparer consumes.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.DrawReplacement;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

public sealed class ReferenceAndAttachedDocumentsRegisterViewRepresentation
    : PlacedTableViewRepresentationBase
        <IReferenceAndAttachedDocumentsRegisterData, DocumentationRegisterFillEntries<ReferenceAndAttachedDocumentsRegisterTemplateEntries>>
{
    /// <summary>
    /// Internal, so it is built only by code in this assembly, such as its creator, which supplies
    /// a block preparer typed for these template entries.
    /// </summary>
    internal ReferenceAndAttachedDocumentsRegisterViewRepresentation(
        IConcurrentEventPublisher eventPublisher,
        IDataCacheEntry<IReferenceAndAttachedDocumentsRegisterData> familyDataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
        IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator,
        ITableBlockPreparer<
            DocumentationRegisterFillEntries<ReferenceAndAttachedDocumentsRegisterTemplateEntries>>
            blockPreparer) : base(eventPublisher, familyDataCache, dwgViewData, scalingMatrixCalculator, blockPreparer)
    {
        // The same arguments were already passed to the base constructor. These checks run only
        // after that base constructor has finished.
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(familyDataCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
        Guard.ThrowIf.Argument.IsNull(blockPreparer);
    }

    protected override DocumentationRegisterFillEntries<ReferenceAndAttachedDocumentsRegisterTemplateEntries> GetTableSource(
        IReferenceAndAttachedDocumentsRegisterData data)
    {
        Guard.ThrowIf.Argument.IsNull(data);

        // Builds a new entries object on each call from the content and templates that the data
        // holds at that moment.
        return new(data.Content, data.Templates);
    }
}
