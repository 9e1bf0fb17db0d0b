/*
 * Holds the 2D and 3D documentation template paths edited in the settings tree. Initial values
 * come from the template provider, so they may already be the default template or empty. Each
 * Select command opens a single-file .dwt picker over the window passed as the command parameter.
 * If the user confirms, the command replaces the path and raises PropertyChanged. Nothing is
 * stored until Save writes both current paths to user data.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.DocumentTemplateSettings.Representation.Resources;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.Settings.Representation;
using Eldeza.Windows.Input;
using Ookii.Dialogs.Wpf;

namespace Eldeza.DocumentTemplateSettings.Representation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
public sealed class DocumentTemplateSettingsViewModel : IDocumentTemplateSettingsViewModel, ISettingsTreeBranchViewModel, INotifyPropertyChanged
{
	private const string TemplateExtension = "*.dwt";

	private readonly IConcurrentUserDataManager _dataManager;
	private readonly IModalWindowService _modalWindowService;
	
	private string _document3DTemplatePath;
	private string _document2DTemplatePath;

	public DocumentTemplateSettingsViewModel(IConcurrentUserDataManager dataManager, IModalWindowService modalWindowService
		, IConcurrentDwgTemplateProvider templateProvider)
	{
		Guard.ThrowIf.Argument.IsNull(templateProvider);
		Guard.ThrowIf.Argument.IsNull(modalWindowService);
		Guard.ThrowIf.Argument.IsNull(dataManager);

		_dataManager = dataManager;
		_modalWindowService = modalWindowService;

		// false asks the provider for the 3D path and true for the 2D path, matching its
		// showProjection switch. Saving without edits can therefore store the resolved default
		// path in place of an unset one.
		_document3DTemplatePath = templateProvider.GetDocumentTemplatePath(false);
		_document2DTemplatePath = templateProvider.GetDocumentTemplatePath(true);

		SelectDocument3DTemplate = new RelayCommand(
			_ => true,
			o =>
			{
				// A cancelled dialog returns early, leaving the path and its property unchanged
				// and raising no notification.
				if (!TryGetTemplatePath(o, out var templatePath))
				{
					return;
				}

				Document3DTemplatePath = templatePath;
			});

		SelectDocument2DTemplate = new RelayCommand(
			_ => true,
			o =>
			{
				if (!TryGetTemplatePath(o, out var templatePath))
				{
					return;
				}

				Document2DTemplatePath = templatePath;
			});
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	public string Document3DTemplatePath
	{
		get => _document3DTemplatePath;
		private set
		{
			_document3DTemplatePath = value;
			OnPropertyChanged();
		}
	}

	public string Document2DTemplatePath
	{
		get => _document2DTemplatePath;
		private set
		{
			_document2DTemplatePath = value;
			OnPropertyChanged();
		}
	}

	public RelayCommand SelectDocument3DTemplate { get; }
	public RelayCommand SelectDocument2DTemplate { get; }

	public void Save()
	{
		_dataManager.SetDocument3DTemplatePath(_document3DTemplatePath);
		_dataManager.SetDocument2DTemplatePath(_document2DTemplatePath);
	}

	private bool TryGetTemplatePath(object commandArgument, out string templatePath)
	{
		// The command parameter must be the owning Window; anything else, including null, throws
		// ArgumentException instead of acting as a cancel.
		if (commandArgument is not Window window)
		{
			throw new ArgumentException($"Argument {commandArgument} is not window");
		}
		var openFileDialog = new VistaOpenFileDialog {
			Multiselect = false,
			Filter = Strings.TemplateFiles(TemplateExtension) + "|" + TemplateExtension
		};
		
		// The bool? result is compared with true, so both false and null count as a cancel.
		if (_modalWindowService.ShowDialogOnOwner(openFileDialog, window) is true)
		{
			templatePath = openFileDialog.FileName;
			return true;
		}

		templatePath = string.Empty;
		return false;
	}

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
