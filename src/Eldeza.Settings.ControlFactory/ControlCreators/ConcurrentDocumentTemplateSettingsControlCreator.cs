/*
 * Builds the settings control for document template view models; the base class routes any
 * IDocumentTemplateSettingsViewModel here.
 */
using System.Windows.Controls;
using Eldeza.DocumentTemplateSettings.Representation;

namespace Eldeza.Settings.ControlFactory.ControlCreators;

[SettingsControlCreator]
internal sealed class ConcurrentDocumentTemplateSettingsControlCreator
    : ConcurrentSettingsControlCreatorBase<IDocumentTemplateSettingsViewModel>
{
    protected override UserControl CreateControl(IDocumentTemplateSettingsViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);

        // A new control is created on every call; nothing is cached.
        return new DocumentTemplateSettingsUserControl(viewModel);
    }
}
