/*
 * Exports one view into a destination database. One variant also takes a source database and,
 * going by its name, carries primitives over. The other works from the export data alone.
 */
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.CadPlatform;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter
{
	internal interface IConcurrentViewToDwgExporter
	{
		void ExportToDatabaseWithPrimitives(
			CadDatabaseCookie sourceDatabase,
			CadDatabaseCookie destinationDatabase,
			SingleViewExportData singleViewExportData,
			CadEnvironment cadEnvironment,
			ViewToDwgExportContext context);

		void ExportToDatabase(
			CadDatabaseCookie destinationDatabase,
			SingleViewExportData singleViewExportData,
			CadEnvironment cadEnvironment,
			ViewToDwgExportContext context);
	}
}
