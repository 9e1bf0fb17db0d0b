/*
 * Shared flow for exporting a product into a new project repository. ExecuteAsync opens a nested
 * lifetime and asks for a location in a modal dialog. It then builds a project location, creates
 * an external repository there and runs the export behind a progress bar. Cancel, blank input or a
 * failed repository creation each end the flow early. Only an export that reports failure falls
 * through to deleting the new repository's files. Derived classes supply just the CanExecuteImpl
 * filter, because ExecuteAsync is sealed.
 */
using System;
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using static Guard.ThrowIf;
using System.Windows;
using Eldeza.Editor.Basic.Events;
using Eldeza.Editor.Basic.Events.ProjectExport;
using Eldeza.ProjectExplorer.Views;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Eldeza.Core.Wpf;
using System.IO;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
	public abstract class ExportProductToProjectCommandExecutorBase : ProjectExplorerAvailableModelItemContextMenuCommandExecutor
	{
		/// <summary>
		/// Each run's nested lifetime is created from this lifetime.
		/// </summary>
		private readonly ILifetime _lifetime;
		private readonly IConcurrentRepositoryCommandsClient _commandsClient;
		private readonly IFactory<IProjectLocationSettingsViewModel, IExportProductViewModel> _exportProductViewModelFactory;
		private readonly IFactory<ProjectNameProvider, string, IProjectLocationSettingsViewModel> _projectLocationViewModelFactory;
		private readonly IModalWindowService _modalWindowService;

		protected ExportProductToProjectCommandExecutorBase(
			ILifetime lifetime,
			IConcurrentRepositoryCommandsClient commandsClient,
			IFactory<IProjectLocationSettingsViewModel, IExportProductViewModel> exportProductViewModelFactory,
			IFactory<ProjectNameProvider, string, IProjectLocationSettingsViewModel> projectLocationViewModelFactory,
			IModalWindowService modalWindowService)
		{
			Argument.IsNull(projectLocationViewModelFactory, nameof(projectLocationViewModelFactory));
			Argument.IsNull(modalWindowService, nameof(modalWindowService));
			Argument.IsNull(exportProductViewModelFactory, nameof(exportProductViewModelFactory));
			Argument.IsNull(lifetime, nameof(lifetime));
			Argument.IsNull(commandsClient, nameof(commandsClient));

			_lifetime = lifetime;
			_commandsClient = commandsClient;
			_exportProductViewModelFactory = exportProductViewModelFactory;
			_modalWindowService = modalWindowService;
			_projectLocationViewModelFactory = projectLocationViewModelFactory;
		}

		protected sealed override async Task ExecuteAsync(ProductItem item)
		{
			Argument.IsNull(item, nameof(item));

			// Declared outside the using block so the cleanup after it can still read the project
			// name and location once the nested lifetime is disposed.
			ProjectInfo projectInfo;

			using (var nestedLifetime = _lifetime.CreateLifetime())
			{
				string exportedProductName = item.Name.Text;
				// The product's display name goes to the name provider that is passed to the
				// location view model.
				var projectNameProvider = new ProjectNameProvider(exportedProductName);
				var projectLocationViewModel = _projectLocationViewModelFactory.Create(nestedLifetime, projectNameProvider, null);

				// Cancelling or closing the dialog ends the command before anything is created.
				if (!ShowExportCommandWindow(nestedLifetime, projectLocationViewModel))
				{
					return;
				}

				if (!TryGetProjectInfo(projectLocationViewModel, out projectInfo))
				{
					return;
				}

				// ConfigureAwait(true) keeps the continuation on the captured context, because the
				// steps after it show dialogs and message boxes.
				var repositoryDescriptor = await CreateExternalRepositoryAsync(nestedLifetime, projectInfo.RepositoryLocation).ConfigureAwait(true);

				if (repositoryDescriptor == null)
				{
					return;
				}

				// A true result (success, or a null result from the progress bar) returns without
				// cleanup. False leaves the using block and then deletes the repository files.
				if (TryExportProduct(item.Id, exportedProductName, repositoryDescriptor, projectInfo.ProjectName))
				{
					return;
				}
			}

			DeleteCorruptedRepositoryFiles(projectInfo);
		}

		private void DeleteCorruptedRepositoryFiles(ProjectInfo projectInfo)
		{
			var command = new DeleteRepositoryFromFileSystemCommand(projectInfo.RepositoryLocation, projectInfo.ProjectName);
			_commandsClient.SendCommand<EmptyOutput>(command);
		}

		private bool TryExportProduct(ProductId productId, string exportedProductName, ExternalWriteAccessRepositoryDescriptor repositoryDescriptor, string newProjectName)
		{
			var command = new ExportProductRepositoryCommand(repositoryDescriptor, productId);

			// The export command runs inside the progress bar call, which blocks on the task's
			// Result and returns the command result.
			ICommandResult<IFallibleCommandOutput<EmptyOutput>> commandResult = _modalWindowService.InvokeWithProgressBar(() => _commandsClient.ExecuteCommandAsync(command).Result, Strings.ProcessingCommand);

			if (commandResult == null)
				return true;

			HandleExportResult(commandResult, exportedProductName, newProjectName, out bool exportedWithoutErrors);
			return exportedWithoutErrors;
		}

		private void HandleExportResult(ICommandResult<IFallibleCommandOutput<EmptyOutput>> result, string productName, string projectName, out bool exportedWithoutErrors)
		{
			// Success needs both an obtainable output and a success-without-errors status; a
			// missing output counts as failure.
			exportedWithoutErrors = result.TryGetOutput(out IFallibleCommandOutput<EmptyOutput> output) && output.IsSuccessWithoutErrors();

			if (exportedWithoutErrors)
			{
				ShowExportSuccessWindow(projectName, productName);
				return;
			}

			ShowExportErrorWindow(result, projectName);
		}

		private async Task<ExternalWriteAccessRepositoryDescriptor?> CreateExternalRepositoryAsync(INestedLifetime nestedLifetime, IProjectLocation repositoryLocation)
		{
			var result = await _commandsClient.ExecuteCommandAsync(new CreateNewExternalRepositoryCommand(nestedLifetime, repositoryLocation.FullPath)).ConfigureAwait(true);

			// On failure the output handler shows the error in a message box and null is returned,
			// which makes ExecuteAsync stop.
			if (result.TryGetAndHandleCommandOutput(ShowErrorMessageBox, out ExternalWriteAccessRepositoryDescriptor repositoryDescriptor))
			{
				return repositoryDescriptor;
			}

			return null;
		}

		private static bool TryGetProjectInfo(IProjectLocationSettingsViewModel projectLocationViewModel, [MaybeNullWhen(false)] out ProjectInfo projectInfo)
		{
			// A blank or whitespace path or name yields no project info. Example: Path "D:\Work"
			// and Name "Bridge" give the folder D:\Work\Bridge and the repository file name
			// Bridge.repository.
			if (string.IsNullOrWhiteSpace(projectLocationViewModel.Path) || string.IsNullOrWhiteSpace(projectLocationViewModel.Name))
			{
				projectInfo = null;
				return false;
			}

			string projectName = projectLocationViewModel.Name;
			string path = Path.Combine(projectLocationViewModel.Path, projectName);
			string repositoryNameWithExtension = $"{projectName}.repository";
			var newProjectLocation = new ProjectLocation(path, repositoryNameWithExtension);
			projectInfo = new(projectName, newProjectLocation);
			return true;
		}

		private bool ShowExportCommandWindow(INestedLifetime nestedLifetime, IProjectLocationSettingsViewModel projectLocationViewModel)
		{
			var exportProductViewModel = _exportProductViewModelFactory.Create(nestedLifetime, projectLocationViewModel);
			var exportProductWindow = new ExportProductWindow(exportProductViewModel);
			bool? showDialogResult = _modalWindowService.ShowDialogOnOwner(exportProductWindow, null);
			// A null dialog result counts as cancel; only an explicit true lets the export go on.
			return showDialogResult.HasValue && showDialogResult.Value;
		}

		private void ShowErrorMessageBox(string message)
		{
			_modalWindowService.ShowMessageBox(message, Strings.Error, MessageBoxButton.OK, MessageBoxImage.Error);
		}

		private void ShowExportErrorWindow(ICommandResult<IFallibleCommandOutput<EmptyOutput>> commandResult, string projectName)
		{
			// The notice says the new repository's files will be deleted, which matches the
			// cleanup ExecuteAsync runs after a failed export.
			string additionalMessage = Strings.FilesOfTheNewRepositoryWillBeDeleted(projectName);

			commandResult.HandleCommandOutput((reason) =>
			{
				// The reason from the command output is joined with the ComponentExport label, a
				// blank-line separator and the deletion notice.
				ShowErrorMessageBox(Strings.CommandWasCanceledForTheReason(Strings.ComponentExport, reason, ".\n\n", additionalMessage));
			});
		}

		private void ShowExportSuccessWindow(string projectName, string productName)
		{
			string infoMessage = Strings.ComponentExportedSuccessfully(productName, projectName);
			_modalWindowService.ShowMessageBox(infoMessage, Strings.ComponentExport, MessageBoxButton.OK, MessageBoxImage.Information);
		}

		/// <summary>
		/// Carries the chosen project name and repository location from TryGetProjectInfo to
		/// repository creation and to the cleanup.
		/// </summary>
		private sealed record ProjectInfo(string ProjectName, ProjectLocation RepositoryLocation);
	}
}
