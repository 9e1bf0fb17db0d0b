/*
 * Callers can pass a project path that does not exist yet; walking up to an existing ancestor lets
 * its drive still be classified.
 */
using System.Runtime.InteropServices;

namespace Eldeza.Project
{
    /// <summary>
    /// Detects whether a path lies on a remote drive by asking Windows about the root of the
    /// nearest part of the path that already exists.
    /// </summary>
    internal static class NetStoragePathValidator
    {
        /// <summary>
        /// The value GetDriveType returns for a remote drive.
        /// </summary>
        private const int DriveRemote = 4;

        public static bool IsNetworkPath(string path)
        {
            // A null, empty or whitespace path fails this precondition.
            Guard.ThrowIf.Precondition.Failed(!string.IsNullOrWhiteSpace(path));

            // A path with no existing ancestor counts as not network. For example, "Z:\p\a.prj" on
            // an unmounted drive walks up to "Z:\", where GetDirectoryName yields null, ending in
            // an empty string.
            if (!TryGetNearestExistingAncestor(Path.GetFullPath(path), out string? rootPath))
            {
                return false;
            }

            // For example, "\\srv\share\dir" gives the root "\\srv\share", which becomes
            // "\\srv\share\", while "C:\Work" gives "C:\", which is kept as is.
            rootPath = EnsureEndsWithDirectorySeparator(Path.GetPathRoot(rootPath!) ?? rootPath!);

            return GetDriveType(rootPath) == DriveRemote;
        }

        private static bool TryGetNearestExistingAncestor(string path, out string? nearestPath)
        {
            nearestPath = path;

            // An existing file is returned unchanged; only its root is used afterwards.
            if (File.Exists(nearestPath))
            {
                return true;
            }

            while (!string.IsNullOrEmpty(nearestPath) && !Directory.Exists(nearestPath))
            {
                // GetDirectoryName returns null at a root, which is mapped to an empty string to
                // stop the loop.
                nearestPath = Path.GetDirectoryName(nearestPath) ?? string.Empty;
            }

            return !string.IsNullOrEmpty(nearestPath);
        }

        private static string EnsureEndsWithDirectorySeparator(string path)
        {
            if (!Path.EndsInDirectorySeparator(path))
            {
                // GetDriveType takes a root path ending in a separator.
                path += Path.DirectorySeparatorChar;
            }

            return path;
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int GetDriveType(string lpRootPathName);
    }
}
