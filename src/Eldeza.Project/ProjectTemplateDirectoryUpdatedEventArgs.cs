/*
 * An event argument with no members, so a receiver learns only that the event occurred.
 */
namespace Eldeza.Project
{
    public sealed class ProjectTemplateDirectoryUpdatedEventArgs : System.EventArgs
    {
    }
}
