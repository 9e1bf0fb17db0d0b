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
        /// A path is too long when it has more characters than <paramref name="maxLength"/>.
        /// </summary>
        public static bool IsPathTooLong(string path, uint maxLength)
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
    }
}
