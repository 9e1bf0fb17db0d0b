/*
 * Shows a modal ValueInputWindow to ask the user for a single text value. The shorter overload
 * forwards to the full one with an empty suggestions list. The full overload creates a child
 * lifetime and builds the view model from the factory inside it. It shows the window through the
 * modal window service and reads the view model's Value only when the dialog result is true.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Container;
using Eldeza.ProjectExplorer.Views;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ProjectExplorer.ViewModels;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ValueInputDialog : IValueInputDialog
{
	private readonly ILifetime _lifetime;

	private readonly IModalWindowService _modalWindowService;

	private readonly IFactory<IConcurrentValueInputViewModel> _valueInputViewModelFactory;

	public ValueInputDialog(
		ILifetime lifetime,
		IModalWindowService modalWindowService,
		IFactory<IConcurrentValueInputViewModel> valueInputViewModelFactory)
	{
		Guard.ThrowIf.Argument.IsNull(lifetime);
		Guard.ThrowIf.Argument.IsNull(modalWindowService);
		Guard.ThrowIf.Argument.IsNull(valueInputViewModelFactory);

		_lifetime = lifetime;
		_modalWindowService = modalWindowService;
		_valueInputViewModelFactory = valueInputViewModelFactory;
	}

	public bool TryGetValue(
		string windowTitle,
		string fieldLabel,
		string watermark,
		out string value)
	{
		Guard.ThrowIf.Argument.IsNull(windowTitle);
		Guard.ThrowIf.Argument.IsNull(fieldLabel);
		Guard.ThrowIf.Argument.IsNull(watermark);

		return TryGetValue(windowTitle, fieldLabel, watermark, ConstantList<string>.Empty, out value);
	}

	public bool TryGetValue(
		string windowTitle,
		string fieldLabel,
		string watermark,
		ConstantList<string> suggestions,
		out string value)
	{
		Guard.ThrowIf.Argument.IsNull(windowTitle);
		Guard.ThrowIf.Argument.IsNull(fieldLabel);
		Guard.ThrowIf.Argument.IsNull(watermark);
		Guard.ThrowIf.Argument.IsStructNotInitialized(suggestions.IsValid);

		// The child lifetime is disposed when the method returns, so Value has to be read before
		// that happens.
		using var lifetime = _lifetime.CreateLifetime();

		var viewModel = _valueInputViewModelFactory.Create(lifetime);

		var window = new ValueInputWindow(
			windowTitle,
			fieldLabel,
			watermark,
			suggestions,
			viewModel);

		if (_modalWindowService.ShowDialogOnOwner(window) is true)
		{
			value = viewModel.Value;

			return true;
		}

		// A false or null dialog result, such as a cancelled or closed window, returns false with
		// an empty value.
		value = string.Empty;

		return false;
	}
}
