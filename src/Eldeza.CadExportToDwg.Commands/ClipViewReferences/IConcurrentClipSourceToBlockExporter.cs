/*
 * Contract for turning one source view into a block in a destination database. It returns true
 * with the block table record id, or false.
 */
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.CadPlatform;
using Eldeza.LongOperationProgress;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.ClipViewReferences
{
	internal interface IConcurrentClipSourceToBlockExporter
	{
		/// <summary>
		/// Problems are reported to reportCollector and progress goes to progressTracker.
		/// </summary>
		bool TryExport(
			CadEnvironment environment,
			CadDatabaseCookie destinationDatabase,
			SingleViewExportData sourceViewExportData,
			IProgressTrackingSession progressTracker,
			IExportToDwgReportCollector reportCollector,
			out ObjectId blockTableRecordId);
	}
}
