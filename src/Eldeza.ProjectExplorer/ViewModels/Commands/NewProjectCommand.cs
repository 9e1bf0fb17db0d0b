/*
 * Exposes new-project creation as a view-model command. It can run only while the license status
 * provider reports AllRight. Running it awaits the injected create-new command handler and passes
 * it nothing of its own.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.License;
using Eldeza.Project;
using Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.Commands;

/// <summary>
/// Creating a project needs a license status of AllRight; the busy indicator is passed to the
/// base command.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NewProjectCommand : ProjectManagerDialogCommandBase, INewProjectCommand
{
    public NewProjectCommand(
        IConcurrentProjectManagerBusyIndicator projectManagerBusyIndicator,
        IProjectManagerCreateNewCommand projectManagerCommand,
        IConcurrentLicenseStatusProvider licenseStatusProvider)
        : base(projectManagerBusyIndicator)
    {
        // The license provider is checked first and the busy indicator second. The base
        // constructor has already received the busy indicator before any of these checks run.
        Guard.ThrowIf.Argument.IsNull(licenseStatusProvider, nameof(licenseStatusProvider));
        Guard.ThrowIf.Argument.IsNull(projectManagerBusyIndicator, nameof(projectManagerBusyIndicator));
        Guard.ThrowIf.Argument.IsNull(projectManagerCommand, nameof(projectManagerCommand));

        _projectManagerCommand = projectManagerCommand;
        _licenseStatusProvider = licenseStatusProvider;
    }

    /// <summary>
    /// The status is read on every query and not cached, so a license change is seen the next time
    /// availability is asked. This class raises no notification when the license changes.
    /// </summary>
    protected override bool CanExecute() => _licenseStatusProvider.LicenseStatus == LicenseStatus.AllRight;

    protected override async Task ExecuteInnerCommand()
    {
        // No value from this class is passed to the handler. Any input it needs comes from behind
        // IProjectManagerCreateNewCommand.
        await _projectManagerCommand.ExecuteCommandAsync().ConfigureAwait(false);
    }

    private readonly IProjectManagerCreateNewCommand _projectManagerCommand;
    private readonly IConcurrentLicenseStatusProvider _licenseStatusProvider;
}
