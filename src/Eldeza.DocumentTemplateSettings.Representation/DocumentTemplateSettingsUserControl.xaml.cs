/*
 * Settings view that takes its view model as DataContext, set before InitializeComponent so the
 * XAML bindings see it at once.
 */
using System.Windows.Controls;

namespace Eldeza.DocumentTemplateSettings.Representation;

/// <summary><em>Interaction logic for DocumentTemplateSettingsUserControl.xaml.</em></summary>
public sealed partial class DocumentTemplateSettingsUserControl : UserControl
{
	public DocumentTemplateSettingsUserControl(IDocumentTemplateSettingsViewModel viewModel)
	{
		Guard.ThrowIf.Argument.IsNull(viewModel);

		DataContext = viewModel;
		InitializeComponent();
	}
}
