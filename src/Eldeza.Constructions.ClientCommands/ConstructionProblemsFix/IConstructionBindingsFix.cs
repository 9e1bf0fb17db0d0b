using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix;

/// <summary>
/// Fixes a product's objects bound to constructions outside its construction tree: shows them for the
/// user to choose a construction, then sends the chosen binding changes.
/// </summary>
public interface IConstructionBindingsFix
{
    /// <summary>
    /// Shows the product's objects bound outside its tree and sends the changes the user accepts.
    /// </summary>
    Task FixAsync(ProductId productId);
}
