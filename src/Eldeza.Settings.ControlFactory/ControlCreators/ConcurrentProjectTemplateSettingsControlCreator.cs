/*
 * Builds the settings control for project template view models, which the base class casts and
 * forwards here after its type check.
 */
using System.Windows.Controls;
using Eldeza.ProjectTemplateSettings.Representation.ViewModels;
using Eldeza.ProjectTemplateSettings.Representation.Views;

namespace Eldeza.Settings.ControlFactory.ControlCreators;

/// <summary>
/// This attribute marks the class for automatic registration.
/// </summary>
[SettingsControlCreator]
internal sealed class ConcurrentProjectTemplateSettingsControlCreator
    : ConcurrentSettingsControlCreatorBase<IProjectTemplateSettingsViewModel>
{
    protected override UserControl CreateControl(IProjectTemplateSettingsViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);

        return new ProjectTemplateSettingsControl(viewModel);
    }
}
