using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives how many generated copies (prototypes) a product instance has, or null for none.
/// </summary>
public interface IConcurrentPrototypeCountProvider : IConcurrentCalculationBlock<ProductInstanceId, uint?>
{
}
