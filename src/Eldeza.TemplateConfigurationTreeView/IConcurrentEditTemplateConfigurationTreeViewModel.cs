/*
 * View model that exposes a modal window service and the current configuration state.
 */
using Eldeza.Core.Wpf;

namespace Eldeza.TemplateConfigurationTreeView;

public interface IConcurrentEditTemplateConfigurationTreeViewModel
{
	IModalWindowService ModalWindowService { get; }

	ITemplateConfigurationState GetCurrentState();
}
