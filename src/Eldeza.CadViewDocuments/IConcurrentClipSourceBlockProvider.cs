/*
 * Declares a try-get of the clip source block for a source view, using a database provider and an
 * open-object service.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentClipSourceBlockProvider
{
  bool TryGetSourceBlock(
    CadDatabaseProvider databaseProvider,
    OpenCadObjectService openCadObjectService,
    ViewId sourceViewId,
    out ClipSourceBlock sourceBlock
  );
}
