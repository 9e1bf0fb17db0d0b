/*
 * Exports one view's export data into a destination database, using the problem-reporting and
 * provider context it is given.
 */
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.CadPlatform;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter
{
	internal interface IConcurrentExportSingleViewToDwgExecutor
	{
		void Export(CadEnvironment environment,
			SingleViewExportData singleViewExportData,
			CadDatabaseCookie destinationDatabase,
			ViewToDwgExportContext context);
	}
}
