using Prisarix.CadInterop.Services;

namespace Eldeza.CadGraphicSymbolObject
{
    /// <summary>
    /// Builds the metadata and preview cache entry of a symbol drawing in its cache folder.
    /// </summary>
    public interface IConcurrentGraphicSymbolCacheCreator
    {
        /// <summary>
        /// Builds the entry in the CAD context, with its document manager and object service.
        /// </summary>
        void Create(DocManager docManager, OpenCadObjectService openCadObjectService, string graphicSymbolPath, string cacheFolder);

        /// <summary>
        /// Sends the work to the CAD context.
        /// </summary>
        void Create(string graphicSymbolPath, string cacheFolder);
    }
}
