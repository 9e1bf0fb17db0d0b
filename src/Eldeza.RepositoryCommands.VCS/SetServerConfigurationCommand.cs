/*
 * A repository command with empty output that only carries the collaboration configuration to
 * apply and a name from the resources.
 */
using Eldeza.Core.Container.ProjectScope;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.VCS;

/// <summary>
/// Sets the project's collaboration server configuration.
/// </summary>
public sealed class SetServerConfigurationCommand : IRepositoryCommand<EmptyOutput>
{
    public SetServerConfigurationCommand(ICollaborationProjectConfiguration configuration)
    {
        // A null configuration throws here, so the Configuration property is never null.
        ThrowIf.Argument.IsNull(configuration);

        Configuration = configuration;
    }

    public ICollaborationProjectConfiguration Configuration { get; }

    public string Name => Strings.SetServerConfigurationCommand;
}
