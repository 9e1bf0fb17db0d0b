using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Eldeza.Container;
using Eldeza.Core.Wpf;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Guard;

namespace Eldeza.Constructions.ClientCommands;

/// <summary>
/// A dialog that asks the user for a construction insertion into a product: it checks that the window can open,
/// shows it modally over a view model made for the product's model and builds the command once the user confirms.
/// </summary>
internal abstract class ConstructionDialogBase<TViewModel>
	where TViewModel : class
{
	private readonly ILifetime _lifetime;
	private readonly IModalWindowService _modalWindowService;
	private readonly IFactory<ModelId, TViewModel> _viewModelFactory;

	protected ConstructionDialogBase(ILifetime lifetime, IModalWindowService modalWindowService,
		IFactory<ModelId, TViewModel> viewModelFactory)
	{
		ThrowIf.Argument.IsNull(lifetime);
		ThrowIf.Argument.IsNull(modalWindowService);
		ThrowIf.Argument.IsNull(viewModelFactory);

		_lifetime = lifetime;
		_modalWindowService = modalWindowService;
		_viewModelFactory = viewModelFactory;
	}

	/// <summary>
	/// True with the command when the user confirmed the window; when the window cannot open, the reason is
	/// shown instead.
	/// </summary>
	public bool TryAskForCommand(ProductId productId, [NotNullWhen(true)] out IFallibleRepositoryCommand<ProductInstanceId>? command)
	{
		ThrowIf.Argument.IsStructNotInitialized(!productId.IsEmpty());

		command = null;
		if (!CanOpenWindow(productId, out var errorDescription, out var errorCaption))
		{
			_modalWindowService.ShowMessageBox(errorDescription, errorCaption, MessageBoxButton.OK, MessageBoxImage.Warning);
			return false;
		}

		// The view model lives as long as the window.
		using var lifetime = _lifetime.CreateLifetime();
		var viewModel = _viewModelFactory.Create(lifetime, productId.ModelId);
		if (_modalWindowService.ShowDialogOnOwner(CreateWindow(viewModel)) != true)
		{
			return false;
		}

		command = CreateCommand(productId, viewModel);
		return true;
	}

	/// <summary>
	/// True when the window can open for the product; otherwise the error to show and its caption.
	/// </summary>
	protected virtual bool CanOpenWindow(ProductId productId, [MaybeNullWhen(true)] out string errorDescription,
		[MaybeNullWhen(true)] out string errorCaption)
	{
		errorDescription = null;
		errorCaption = null;
		return true;
	}

	/// <summary>
	/// Makes the dialog's window over its view model.
	/// </summary>
	protected abstract Window CreateWindow(TViewModel viewModel);

	/// <summary>
	/// Makes the command from the confirmed view model.
	/// </summary>
	protected abstract IFallibleRepositoryCommand<ProductInstanceId> CreateCommand(ProductId productId, TViewModel viewModel);
}
