/*
 * Collects the problems met during export to DWG: failed data builds, failed source views, clip
 * references with missing data or nested in source views, unavailable or failed tables, and proxy
 * entities.
 */
using Eldeza.ModelsRepository.DataCache.Tables;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadExportToDwg.Commands.ExportInfrastructure
{
	internal interface IExportToDwgReportCollector
	{
		void ExportDataBuildFailed(ReadOnlyList<string> builderMessages);

		void SourceViewExportFailed(string sourceViewName);

		void ClipReferenceWithoutSourceViewDataWasMet();

		void NestedClipReferenceWasMetOnSourceView(string sourceViewName);

		void UnavailableTableWasMet(PlacedTableUnavailableReason reason, string tableName);

		void TableExportFailed(string tableName);

		void ProxyEntityWasMet();
	}
}
