/*
 * Prepares a destination database for export from the view data. The second overload also takes a
 * source database in addition to the destination.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Services;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter
{
	internal interface IConcurrentExportingDatabasePropertiesSetter
	{
		void SetUpDestinationDatabase(CadDatabaseCookie destinationDatabase,
			OpenCadObjectService openService, IDataCacheEntry<ISpaceDwgViewData> viewData);

		void SetUpDestinationDatabase(CadDatabaseCookie destinationDatabase, CadDatabaseCookie sourceDatabase,
			OpenCadObjectService openService, IDataCacheEntry<ISpaceDwgViewData> viewData);
	}
}
