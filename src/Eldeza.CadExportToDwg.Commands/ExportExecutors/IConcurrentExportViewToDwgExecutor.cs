/*
 * Contract that exports the view with the given id into a destination database.
 */
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadPlatform;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.ExportExecutors
{
	internal interface IConcurrentExportViewToDwgExecutor
	{
		void ExportToDatabase(CadEnvironment environment, CadDatabaseCookie destinationDatabase, ViewId viewId);
	}
}
