/*
 * Holds a project's directory and full path, derived either from a directory and a name or from a
 * full path.
 */
using Prisarix.Common.Guard;

namespace Eldeza.Core.Container.ProjectScope
{
    public sealed class ProjectLocation : IProjectLocation
    {
        public ProjectLocation(string directory, string name)
        {
            ThrowIf.Precondition.Failed(string.IsNullOrWhiteSpace(directory) == false, "string.IsNullOrWhiteSpace(directory)");
            ThrowIf.Precondition.Failed(string.IsNullOrWhiteSpace(name) == false, "string.IsNullOrWhiteSpace(name)");

            Directory = directory;
            // Path.Combine joins the parts; for example, directory C:\Work and name Plan.prj give
            // C:\Work\Plan.prj on Windows. If name is itself rooted, Combine returns name alone.
            FullPath = System.IO.Path.Combine(Directory, name);
        }

        public ProjectLocation(string fullPath)
        {
            ThrowIf.Precondition.Failed(string.IsNullOrWhiteSpace(fullPath) == false, "string.IsNullOrWhiteSpace(fullPath)");

            // GetDirectoryName returns null for a root such as C:\ and an empty string for a bare
            // file name. Only null is rejected, so Directory can end up empty.
            var directory = System.IO.Path.GetDirectoryName(fullPath);
            ThrowIf.Variable.IsNull(directory, nameof(directory));
            Directory = directory;
            FullPath = fullPath;
        }

        public string Directory { get; }
        public string FullPath { get; }
    }
}
