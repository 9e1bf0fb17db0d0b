/*
 * Supplies the add-root-construction steps of a construction dialog: a gate that refuses products
 * which already have a root construction, the window for the view model, and the repository
 * command built from the user's choice. The view model comes from a factory keyed by model id,
 * which is handed to the base class together with the lifetime and the modal window service.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientLogic;
using Eldeza.RepositoryCommands.Base;
using Guard;

namespace Eldeza.Constructions.ClientCommands.AddRootConstruction;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class AddRootConstructionDialog :
	ConstructionDialogBase<IConcurrentInsertRootConstructionViewModel>,
	IAddRootConstructionDialog
{
	private readonly IProductConstructionMappingsProvider _mappingsProvider;

	public AddRootConstructionDialog(
		ILifetime lifetime,
		IModalWindowService modalWindowService,
		IFactory<ModelId, IConcurrentInsertRootConstructionViewModel> viewModelFactory,
		IProductConstructionMappingsProvider mappingsProvider) :
		base(lifetime, modalWindowService, viewModelFactory)
	{
		ThrowIf.Argument.IsNull(lifetime);
		ThrowIf.Argument.IsNull(modalWindowService);
		ThrowIf.Argument.IsNull(viewModelFactory);
		ThrowIf.Argument.IsNull(mappingsProvider);

		_mappingsProvider = mappingsProvider;
	}

	/// <summary>
	/// Returns true with both messages null when the product has no root construction. Otherwise it
	/// returns false with a localized description and the window title as caption, for the caller
	/// to report.
	/// </summary>
	protected override bool CanOpenWindow(ProductId productId, [MaybeNullWhen(true)] out string errorDescription,
		[MaybeNullWhen(true)] out string errorCaption)
	{
		ThrowIf.Argument.IsStructNotInitialized(!productId.IsEmpty());

		if (!_mappingsProvider.HasRootConstruction(productId))
		{
			errorDescription = null;
			errorCaption = null;
			return true;
		}

		errorDescription =
			Strings.RootConstructionCannotBeAddedToProductWithTree;
		errorCaption =
			Strings.AddRootConstructionWindowTitle;

		return false;
	}

	protected override Window CreateWindow(IConcurrentInsertRootConstructionViewModel viewModel)
	{
		ThrowIf.Argument.IsNull(viewModel);

		return new AddRootConstructionWindow(viewModel);
	}

	protected override IFallibleRepositoryCommand<ProductInstanceId> CreateCommand(ProductId productId,
		IConcurrentInsertRootConstructionViewModel viewModel)
	{
		ThrowIf.Argument.IsStructNotInitialized(!productId.IsEmpty());
		ThrowIf.Argument.IsNull(viewModel);

		// A selection is required here: a null SelectedConstruction throws rather than building a
		// command.
		var selectedConstruction = viewModel.SelectedConstruction;
		ThrowIf.Variable.IsNull(selectedConstruction);

		// The command targets the product's model id, not the product id itself, and carries the
		// chosen construction and placement from the view model.
		return new InsertRootConstructionCommand(
				productId.ModelId,
				selectedConstruction.Id,
				viewModel.Placement);
	}
}
