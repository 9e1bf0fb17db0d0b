/*
 * Fills the in-memory graphic symbol cache while its project-scoped instance is being constructed;
 * the constructor does all the work. It scans the model folder first and the program folder
 * second. A drawing the global file cache can provide goes straight into the in-memory cache. Any
 * other drawing has its on-disk entry rebuilt by the cache creator in that file's metadata folder.
 */
using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.GraphicSymbol;

namespace Eldeza.CadGraphicSymbolObject
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentGraphicSymbolCacheInitializer
    {
        private readonly IConcurrentGraphicSymbolDataInMemoryCache _cache;
        private readonly IGraphicSymbolGlobalFileCache _globalFileCache;
        private readonly IGraphicSymbolFolderProvider _folderProvider;
        private readonly IConcurrentGraphicSymbolCacheCreator _creator;

        public ConcurrentGraphicSymbolCacheInitializer(
            IConcurrentGraphicSymbolDataInMemoryCache cache,
            IGraphicSymbolGlobalFileCache globalFileCache,
            IGraphicSymbolFolderProvider folderProvider,
            IConcurrentGraphicSymbolCacheCreator creator)
        {
            Guard.ThrowIf.Argument.IsNull(creator);
            Guard.ThrowIf.Argument.IsNull(folderProvider);
            Guard.ThrowIf.Argument.IsNull(globalFileCache);
            Guard.ThrowIf.Argument.IsNull(cache);

            _cache = cache;
            _globalFileCache = globalFileCache;
            _folderProvider = folderProvider;
            _creator = creator;

            // Program-folder entries go through AddOrUpdate after model-folder ones, so they are
            // the later update for any entry both folders share.
            InitializeFromFolder(_folderProvider.ModelFolder);
            InitializeFromFolder(_folderProvider.ProgramFolder);
        }

        private void InitializeFromFolder(string folder)
        {
            // A missing folder is skipped silently, so a project without a model folder still
            // initialises from the program folder.
            if (!Directory.Exists(folder))
            {
                return;
            }

            // One buffer is reused for every file and filled through the out argument on each successful
            // lookup.
            GraphicSymbolData data = default;
            // Only the folder's top level is searched for matching drawings.
            string[] files = Directory.GetFiles(folder, GraphicSymbolConstants.DwgPattern);

            foreach (string path in files)
            {
                if (_globalFileCache.TryProvide(path, out data))
                {
                    _cache.AddOrUpdate(data);
                }
                else
                {
                    // Rebuilt entries are not added to the in-memory cache here; the creator shown
                    // publishes a cache-entry-updated event for them instead.
                    _creator.Create(path, _folderProvider.GetMetadataFolder(path));
                }
            }
        }
    }
}
