/*
 * One step that exports table data, rendered through the given composer and paging, into a
 * destination database as a TableBlock. Problems are reported to the collector.
 */
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.CadViewEntities;
using Eldeza.CadViewDocuments;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.Tables;

internal interface IConcurrentTableToBlockExportStep
{
    TableBlock Export<TInput>(CadController cadController, CadDatabaseCookie destinationDatabase,
        TableExportData<TInput> tableData, IConcurrentTableExportStructureComposer<TInput> composer,
        TablePaging paging, IExportToDwgReportCollector reportCollector) where TInput : class;
}
