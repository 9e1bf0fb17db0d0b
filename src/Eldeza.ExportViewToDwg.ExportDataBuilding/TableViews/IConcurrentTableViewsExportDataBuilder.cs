using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.TableViews;

/// <summary>
/// Builds the export data of the table views placed on a view.
/// </summary>
internal interface IConcurrentTableViewsExportDataBuilder
{
    ConstantList<PlacedTableExportData<TableViewExportContent>> Build(IRepositoryReadAccess readAccess, IReadOnlyProductView targetView);
}
