using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientCommands.AddRootConstruction;

/// <summary>
/// Adds a root construction to a product: asks the user for it, then runs the insertion command.
/// </summary>
public interface IRootConstructionAddition
{
	/// <summary>
	/// Asks for the construction and inserts it as the product's root; a cancelled dialog does nothing.
	/// </summary>
	Task AddAsync(ProductId productId);
}
