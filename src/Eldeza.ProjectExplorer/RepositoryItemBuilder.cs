/*
 * Builds the repository tree item from the project configuration. Each Build call returns a new
 * RepositoryItem that has its own new RepositoryItemComparer.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class RepositoryItemBuilder : IRepositoryItemBuilder
{
    private readonly IProjectConfiguration _projectConfiguration;

    public RepositoryItemBuilder(IProjectConfiguration projectConfiguration)
    {
        Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));
        _projectConfiguration = projectConfiguration;
    }

    public RepositoryItem Build() => new(_projectConfiguration, new RepositoryItemComparer());
}
