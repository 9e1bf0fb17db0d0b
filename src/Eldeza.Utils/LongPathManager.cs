using System;
using System.IO;

namespace Eldeza.Utils
{
    /// <summary>
    /// Checks path lengths and strips the Windows extended-length prefix (\\?\) from paths.
    /// </summary>
    public static class LongPathManager
    {
        private const string ExtendedPrefix = @"\\?\";
        private const string ExtendedUncPrefix = @"\\?\UNC\";
        private const string UncPrefix = @"\\";

        /// <summary>
        /// The longest path Windows opens without the extended-length prefix: MAX_PATH (Prisarix.Wpf) less
        /// the terminating null.
        /// </summary>
        private const uint MaxPathLength = 259;

        /// <summary>
        /// A path is too long when it has more characters than <paramref name="maxLength"/>.
        /// </summary>
        public static bool IsPathTooLong(string path, uint maxLength = MaxPathLength)
        {
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));

            return (uint)path.Length > maxLength;
        }

        /// <summary>
        /// Removes the extended-length prefix (an extended UNC path becomes a plain UNC path) and
        /// returns the full path.
        /// </summary>
        public static string NormalizePathWithExtendedPrefixRemoval(string path)
        {
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));

            if (path.StartsWith(ExtendedUncPrefix, StringComparison.OrdinalIgnoreCase))
            {
                path = UncPrefix + path.Substring(ExtendedUncPrefix.Length);
            }
            else if (path.StartsWith(ExtendedPrefix, StringComparison.Ordinal))
            {
                path = path.Substring(ExtendedPrefix.Length);
            }

            return Path.GetFullPath(path);
        }

        /// <summary>
        /// Prefixes a full Windows path with the extended-length prefix (a UNC path gets the
        /// extended UNC prefix), so that it may be longer than MAX_PATH. Where Windows paths are not
        /// used, the path is returned as it is.
        /// </summary>
        public static string AppendExtendedPrefix(string path)
        {
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));

            if (!OperatingSystem.IsWindows())
            {
                return path;
            }

            return path.StartsWith(UncPrefix, StringComparison.Ordinal)
                ? ExtendedUncPrefix + path.Substring(UncPrefix.Length)
                : ExtendedPrefix + path;
        }
    }
}
