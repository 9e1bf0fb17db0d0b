using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Constructions.ClientCommands.AddRootConstruction;

/// <summary>
/// The dialog that asks for the construction to insert as a product's root.
/// </summary>
public interface IAddRootConstructionDialog
{
	/// <summary>
	/// True with the insertion command when the user confirmed the dialog.
	/// </summary>
	bool TryAskForCommand(ProductId productId, [NotNullWhen(true)] out IFallibleRepositoryCommand<ProductInstanceId>? command);
}
