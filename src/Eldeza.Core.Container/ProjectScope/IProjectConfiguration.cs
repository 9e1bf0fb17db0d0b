/*
 * Describes how a project is opened: new or existing, read-only or not, and its location. The
 * collaboration settings and the template location are optional and may be null.
 */
namespace Eldeza.Core.Container.ProjectScope
{
    public interface IProjectConfiguration
    {
        bool OpenExisting { get; }
        bool IsReadOnly { get; }
        IProjectLocation ProjectLocation { get; }
        ICollaborationProjectConfiguration? CollaborationProjectConfiguration { get; }
        IProjectLocation? TemplateProjectLocation { get; }
    }
}
