/*
 * Opens an export scope over a view data entry and its view representations. The returned
 * IDisposable is the handle that ends the scope.
 */
using System;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter
{
	public interface IConcurrentRepresentationExportScopeFactory
	{
		IDisposable CreateExportScope(
			IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData,
			ConstantList<IViewRepresentation> viewRepresentations);
	}
}
