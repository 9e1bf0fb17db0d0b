using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.DocumentationRegisters;

/// <summary>
/// Builds the export data of the documentation registers placed on a view.
/// </summary>
internal interface IConcurrentDocumentationRegistersExportDataBuilder
{
    ConstantList<PlacedTableExportData<DocumentationRegisterFillInput>> Build(IRepositoryReadAccess readAccess, IReadOnlyProductView targetView, string targetProductName);
}
