/*
 * Pairs a project's directory with its full path; ProjectLocation derives one from the other.
 */
namespace Eldeza.Core.Container.ProjectScope
{
    public interface IProjectLocation
    {
        string Directory { get; }
        string FullPath { get; }
    }
}
