/*
 * View model for choosing a folder and a name for a new project, optionally based on a template
 * file. Assigning Path asks ProjectNameProvider for a name derived from that folder and the
 * current name. Each change to Name or Path recomputes AllSettingsCorrect through CheckState.
 * SelectFolderCommand opens a folder browser owned by the window passed as its parameter. If the
 * chosen folder is missing, a message box reports it; otherwise the folder is assigned to Path,
 * which starts that same chain.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.DialogExtensions;
using Eldeza.Windows.Input;
using Ookii.Dialogs.Wpf;

namespace Eldeza.ProjectExplorer.ViewModels;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
public sealed partial class ProjectLocationSettingsViewModel : IProjectLocationSettingsViewModel, INotifyPropertyChanged
{
	/// <summary>
	/// This is the start folder for the browser when Path is blank: the user's Documents folder,
	/// read once per process.
	/// </summary>
	private static readonly string DefaultDirectory =
		Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

	private bool _allSettingsCorrect;

	private string _errorText = string.Empty;

	private string _name = string.Empty;

	private string? _path;

	private readonly IModalWindowService _modalWindowService;

	private readonly ProjectNameProvider _projectNameProvider;

	public ProjectLocationSettingsViewModel(
		IModalWindowService modalWindowService,
		ProjectNameProvider projectNameProvider,
		string? projectTemplateFullPath)
	{
		Guard.ThrowIf.Argument.IsNull(projectNameProvider);
		Guard.ThrowIf.Argument.IsNull(modalWindowService);

		_modalWindowService = modalWindowService;
		_projectNameProvider = projectNameProvider;
		// The command is always enabled. SelectFolder throws unless its parameter is a Window.
		SelectFolderCommand = new RelayCommand(_ => true, SelectFolder);

		ProjectTemplateFullPath = projectTemplateFullPath;
		ProjectTemplateFileName = System.IO.Path.GetFileName(projectTemplateFullPath);
		UseProjectTemplate = projectTemplateFullPath is not null;
	}

	public ICommand SelectFolderCommand { get; }

	public bool AllSettingsCorrect
	{
		get => _allSettingsCorrect;
		private set
		{
			_allSettingsCorrect = value;
			OnPropertyChanged(nameof(AllSettingsCorrect));
		}
	}

	public string ErrorText
	{
		get => _errorText;
		private set
		{
			_errorText = value;
			OnPropertyChanged(nameof(ErrorText));
		}
	}

	public string Name
	{
		get => _name;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);

			_name = value;
			AllSettingsCorrect = CheckState();

			OnPropertyChanged(nameof(Name));
		}
	}

	public string? Path
	{
		get => _path;
		set
		{
			_path = value;

			// A blank path keeps the current Name. Otherwise Name is replaced through its setter,
			// which runs CheckState and raises Name's notification before Path's own.
			if (string.IsNullOrWhiteSpace(_path) is false)
			{
				Name = _projectNameProvider.GetNewName(_path, _name);
			}

			AllSettingsCorrect = CheckState();

			OnPropertyChanged(nameof(Path));
		}
	}

	public string? ProjectTemplateFullPath { get; }

	public string? ProjectTemplateFileName { get; }

	public bool UseProjectTemplate { get; }

	public event PropertyChangedEventHandler? PropertyChanged;

	private void SelectFolder(object? obj)
	{
		var window = obj as Window;

		Guard.ThrowIf.Variable.IsNull(window);

		var directorySeparatorChar = System.IO.Path.DirectorySeparatorChar;
		// GetFullPath normalises the start folder, so a relative Path is resolved against the
		// current working directory.
		var defaultDirectory = System.IO.Path.GetFullPath(
			string.IsNullOrWhiteSpace(Path) ? DefaultDirectory : Path);

		// A directory separator is appended to the start folder, so C:\Projects becomes
		// C:\Projects\.
		var dialog = new VistaFolderBrowserDialog
		{
			ShowNewFolderButton = true,
			SelectedPath = $"{defaultDirectory}{directorySeparatorChar.ToString()}"
		};

		if (SafeShowOnOwnerWithSelectedPath(dialog, window) is false)
		{
			return;
		}

		var folderDescriptor = dialog.GetSelectedFolderDescriptor();

		// If the descriptor reports that the folder does not exist, its path is shown in an error
		// message owned by the window, and Path stays unchanged.
		if (folderDescriptor.DirectoryExists is false)
		{
			_modalWindowService.ShowMessageBox(
				messageBoxText: Resources.Strings.FolderNotExistsOrPathIsTooLong(folderDescriptor.Path),
				caption: Resources.Strings.FailedToSelectTheSpecifiedFolder,
				owner: window);

			return;
		}

		Path = folderDescriptor.Path;
	}

	/// <summary>
	/// Shows the folder dialog and returns true only for a true dialog result. If showing it
	/// throws, a message box reports the failure, the preselected path is cleared and the dialog is
	/// shown once more. An exception from that second attempt is not caught.
	/// </summary>
	private bool SafeShowOnOwnerWithSelectedPath(VistaFolderBrowserDialog dialog, Window window)
	{
		try
		{
			return _modalWindowService.ShowDialogOnOwner(dialog, window) is true;
		}
		catch (Exception)
		{
			_modalWindowService.ShowMessageBox(
				Resources.Strings.FailedToOpenFolderSelectionDialog,
				Resources.Strings.Error);

			dialog.SelectedPath = string.Empty;

			return _modalWindowService.ShowDialogOnOwner(dialog, window) is true;
		}
	}

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
