/*
 * When the auto-run settings enable it, finds every file in the program's graphic symbol folder
 * that matches GraphicSymbolConstants.DwgPattern and rebuilds its cache. The folder provider gives
 * each file's cache folder. The cache creator then does the per-file work, using the document
 * manager and open-object service taken from the environment passed to Run.
 */
using System.IO;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.AutoRun;
using Eldeza.GraphicSymbol;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadGraphicSymbolObject
{
    [CadAutoRunner]
    internal sealed class AutomaticGraphicSymbolCacheCreator : ICadAutoRunner
    {
        private readonly IProgramGraphicSymbolsFolderProvider _programGraphicSymbolsFolderProvider;
        private readonly IConcurrentGraphicSymbolCacheCreator _graphicSymbolCacheCreator;

        public AutomaticGraphicSymbolCacheCreator(
            IProgramGraphicSymbolsFolderProvider programGraphicSymbolsFolderProvider,
            IConcurrentGraphicSymbolCacheCreator graphicSymbolCacheCreator)
        {
            Guard.ThrowIf.Argument.IsNull(programGraphicSymbolsFolderProvider);
            Guard.ThrowIf.Argument.IsNull(graphicSymbolCacheCreator);

            _programGraphicSymbolsFolderProvider = programGraphicSymbolsFolderProvider;
            _graphicSymbolCacheCreator = graphicSymbolCacheCreator;
        }

        /// <summary>
        /// Everything runs synchronously inside Run, using the four-argument Create with the
        /// environment's services rather than the executor-based overload.
        /// </summary>
        public void Run(CadEnvironment environment, CadAutoRunSettings cadAutoRunSettings)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized);
            Guard.ThrowIf.Argument.IsNull(cadAutoRunSettings);

            // The flag is checked before any folder access, so a disabled generator does no
            // file-system work at all.
            if (!cadAutoRunSettings.RunGraphicSymbolCacheGenerator)
            {
                return;
            }

            DocManager docManager = environment.DocManager;
            OpenCadObjectService openCadObjectService = environment.OpenCadObjectService;

            // A missing folder means there is nothing to do, not an error; without this check
            // Directory.GetFiles would throw DirectoryNotFoundException.
            if (!Directory.Exists(_programGraphicSymbolsFolderProvider.GraphicSymbolsFolder))
            {
                return;
            }

            // This GetFiles overload searches only the top level of the folder, so drawings in
            // subfolders are never processed.
            string[] files = Directory.GetFiles(
                _programGraphicSymbolsFolderProvider.GraphicSymbolsFolder,
                GraphicSymbolConstants.DwgPattern);

            // Files are handled one after another, so an exception from one Create call ends the
            // loop and leaves the remaining files without a rebuilt cache.
            foreach (string filepath in files)
            {
                string metaDataFolder = _programGraphicSymbolsFolderProvider.GetGraphicSymbolsCacheFolder(filepath);
                _graphicSymbolCacheCreator.Create(docManager, openCadObjectService, filepath, metaDataFolder);
            }
        }
    }
}
