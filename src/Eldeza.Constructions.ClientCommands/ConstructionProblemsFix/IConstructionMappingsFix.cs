using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix;

/// <summary>
/// Fixes the construction mappings of a product's instances: shows the instances to remap for the user
/// to choose a construction, then sends the chosen mappings and removals.
/// </summary>
public interface IConstructionMappingsFix
{
    /// <summary>
    /// Shows the product's instances to remap and sends the fixes the user accepts.
    /// </summary>
    Task FixAsync(ProductId productId);
}
