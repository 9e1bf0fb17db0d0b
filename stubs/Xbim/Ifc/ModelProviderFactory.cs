// Stand-in for Xbim.Ifc's model provider factory (Xbim toolkit, not served).
using System.IO;
using Xbim.IO;

namespace Xbim.Ifc
{
    /// <summary>Chooses the store a file is opened into.</summary>
    public sealed class ModelProviderFactory
    {
        private bool _heuristic;

        /// <summary>Lets the file's kind decide the store: STEP text files are read into memory.</summary>
        public void UseHeuristicModelProvider() => _heuristic = true;

        internal XbimStoreType StoreTypeFor(string path)
        {
            if (!_heuristic)
            {
                return XbimStoreType.InMemoryModel;
            }
            string extension = Path.GetExtension(path).ToLowerInvariant();
            return extension == ".xbim" ? XbimStoreType.EsentDatabase : XbimStoreType.InMemoryModel;
        }
    }
}
