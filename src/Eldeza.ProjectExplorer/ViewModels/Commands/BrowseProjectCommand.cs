/*
 * Exposes project browsing as a view-model command. It can run only while the license status
 * provider reports AllRight. Running it awaits the injected browse command handler. The busy
 * indicator goes to the base class, which the two overrides plug into.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.License;
using Eldeza.Project;
using Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.Commands;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class BrowseProjectCommand : ProjectManagerDialogCommandBase, IBrowseProjectCommand
{
    public BrowseProjectCommand(
        IConcurrentProjectManagerBusyIndicator projectManagerBusyIndicator,
        IProjectManagerBrowseCommand projectManagerCommand,
        IConcurrentLicenseStatusProvider licenseStatusProvider)
        : base(projectManagerBusyIndicator)
    {
        // Each dependency is checked before it is stored. The base constructor has already
        // received the busy indicator by the time its check runs here.
        Guard.ThrowIf.Argument.IsNull(licenseStatusProvider, nameof(licenseStatusProvider));
        Guard.ThrowIf.Argument.IsNull(projectManagerBusyIndicator, nameof(projectManagerBusyIndicator));
        Guard.ThrowIf.Argument.IsNull(projectManagerCommand, nameof(projectManagerCommand));

        _projectManagerCommand = projectManagerCommand;
        _licenseStatusProvider = licenseStatusProvider;
    }

    /// <summary>
    /// Browsing is only enabled while the license reports AllRight; any other status disables the
    /// command.
    /// </summary>
    protected override bool CanExecute() => _licenseStatusProvider.LicenseStatus == LicenseStatus.AllRight;

    protected override async Task ExecuteInnerCommand()
    {
        // ConfigureAwait(false) lets the method resume off the captured context. Nothing follows
        // the await, so no UI access depends on where it resumes.
        await _projectManagerCommand.ExecuteCommandAsync().ConfigureAwait(false);
    }

    private readonly IProjectManagerBrowseCommand _projectManagerCommand;
    private readonly IConcurrentLicenseStatusProvider _licenseStatusProvider;
}
