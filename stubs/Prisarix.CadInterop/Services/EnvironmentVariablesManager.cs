// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's system variables.
using System.Collections.Generic;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Reads and writes host system variables: here the support file search path only.
    /// </summary>
    public sealed class EnvironmentVariablesManager
    {
        private readonly List<string> _supportFileSearchPaths = new();

        /// <summary>
        /// The folders the host searches for fonts, line type and other support files.
        /// </summary>
        public IReadOnlyList<string> SupportFileSearchPaths => _supportFileSearchPaths;

        public void AddSupportFileSearchPath(string path)
        {
            if (!_supportFileSearchPaths.Contains(path))
            {
                _supportFileSearchPaths.Add(path);
            }
        }
    }
}
