using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Constructions.ClientCommands.AddChildConstruction;

/// <summary>
/// The dialog that asks for the construction to insert as a structure child of a construction product.
/// </summary>
public interface IAddChildConstructionDialog
{
	/// <summary>
	/// True with the insertion command when the user confirmed the dialog.
	/// </summary>
	bool TryAskForCommand(ProductId productId, [NotNullWhen(true)] out IFallibleRepositoryCommand<ProductInstanceId>? command);
}
