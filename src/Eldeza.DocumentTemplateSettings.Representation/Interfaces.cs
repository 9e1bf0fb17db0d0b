/*
 * Contracts for resolving the documentation template path and for the settings view model that
 * exposes both paths and their selection commands.
 */
using Eldeza.Settings.Representation;
using Eldeza.Windows.Input;

namespace Eldeza.DocumentTemplateSettings.Representation;

public interface IConcurrentDwgTemplateProvider
{
	string GetDocumentTemplatePath(bool showProjection);
}

public interface IDocumentTemplateSettingsViewModel : ISettingsTreeBranchViewModel
{
	string Document3DTemplatePath { get; }
	string Document2DTemplatePath { get; }

	RelayCommand SelectDocument3DTemplate { get; }
	RelayCommand SelectDocument2DTemplate { get; }
}
