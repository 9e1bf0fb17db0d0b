/*
 * Opens the project named by the project configuration once the shared busy indicator has been
 * taken by the base class. Execution is allowed only while the license status permits it. A
 * missing project file is reported by an event and a message box instead of being passed to the
 * project manager.
 */
namespace Eldeza.ProjectExplorer.ViewModels.Commands;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.License;
using Eldeza.Project;
using Eldeza.ProjectExplorer.Resources;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class OpenProjectCommand : ProjectManagerDialogCommandBase, IOpenProjectCommand
{
	public OpenProjectCommand(
		IConcurrentProjectManagerBusyIndicator projectManagerBusyIndicator,
		IConcurrentProjectManager projectManager,
		IProjectConfiguration projectConfiguration,
		IModalWindowService modalWindowService,
		IConcurrentEventPublisher eventPublisher,
		IConcurrentLicenseStatusProvider licenseStatusProvider)
		: base(projectManagerBusyIndicator)
	{
		Guard.ThrowIf.Argument.IsNull(licenseStatusProvider);
		Guard.ThrowIf.Argument.IsNull(eventPublisher);
		Guard.ThrowIf.Argument.IsNull(modalWindowService);
		Guard.ThrowIf.Argument.IsNull(projectConfiguration);
		Guard.ThrowIf.Argument.IsNull(projectManager);
		Guard.ThrowIf.Argument.IsNull(projectManagerBusyIndicator);

		_projectManager = projectManager;
		_projectConfiguration = projectConfiguration;
		_modalWindowService = modalWindowService;
		_eventPublisher = eventPublisher;
		_licenseStatusProvider = licenseStatusProvider;
	}

	/// <summary>
	/// The command is enabled only while the license status is AllRight; any other status disables
	/// it.
	/// </summary>
	protected override bool CanExecute()
	{
		return _licenseStatusProvider.LicenseStatus == LicenseStatus.AllRight;
	}

	protected override async Task ExecuteInnerCommand()
	{
		// Checking the file first keeps a missing path from reaching OpenAsync; the method returns
		// before opening is attempted.
		if (!File.Exists(_projectConfiguration.ProjectLocation.FullPath))
		{
			// Publishing before the message box notifies subscribers without waiting for the modal
			// dialog to close.
			_eventPublisher.Publish(typeof(object), new ProjectFileNotFoundEventArgs(_projectConfiguration.ProjectLocation));
			_modalWindowService.ShowMessageBox(Strings.ProjectFileNotFound, Strings.Error);

			return;
		}

		// ConfigureAwait(true) resumes on the context captured when the await began, so the
		// warning box below is shown from there.
		var projectManipulationResult = await _projectManager.OpenAsync(_projectConfiguration).ConfigureAwait(true);
		// A failed open only shows a warning; the busy token is still released by the caller when
		// this task ends.
		if (!projectManipulationResult.IsSuccess)
		{
			_modalWindowService.ShowMessageBox(
				projectManipulationResult.GetErrorMessage(),
				Strings.FailedToOpenProject,
				icon: System.Windows.MessageBoxImage.Warning);
		}

		return;
	}

	private readonly IConcurrentProjectManager _projectManager;
	private readonly IProjectConfiguration _projectConfiguration;
	private readonly IModalWindowService _modalWindowService;
	private readonly IConcurrentEventPublisher _eventPublisher;
	private readonly IConcurrentLicenseStatusProvider _licenseStatusProvider;
}
