/*
 * Gets culling parameters for the active viewport of a database at a DWG scale. The parameters are
 * valid only when the returned status says success.
 */
using Eldeza.CadViewDocuments.Projection;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Services;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.CadExportToDwg.Commands.SceneDump
{
	public interface IConcurrentActiveViewportCullingParametersProvider
	{
		ActiveViewportCullingStatus TryGetCullingParameters(
			OpenCadObjectService openCadObjectService,
			CadDatabaseCookie cadDatabaseCookie,
			PositiveScalar dwgScale,
			out ViewportCullingParameters cullingParameters);
	}
}
