/*
 * Creates a DwgExportViewRepresentationInvalidator bound to a lifetime, a CAD environment, an
 * entity database provider, the view data entry, and the model space of the destination database.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.Container;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter
{
	internal interface IConcurrentDwgExportViewRepresentationInvalidatorFactory
	{
		DwgExportViewRepresentationInvalidator Create(
			ILifetime lifetime,
			CadEnvironment cadEnvironment,
			IEntityDatabaseProvider entityDatabaseProvider,
			IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData,
			IDbBlockTableRecord destinationModelSpace);
	}
}
