/*
 * Contract that says whether a view id can be handled, and exports that view into a destination
 * database.
 */
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadPlatform;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.ExportExecutors
{
	internal interface IConcurrentExportParametricGraphicToDwgExecutor
	{
		bool CanExecute(ViewId viewId);

		void ExportToDatabase(CadEnvironment environment, CadDatabaseCookie destinationDatabase, ViewId viewId);
	}
}
