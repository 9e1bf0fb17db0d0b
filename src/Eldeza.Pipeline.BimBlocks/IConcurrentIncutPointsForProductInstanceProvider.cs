using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the incut points of a product instance on the surfaces it meets.
/// </summary>
public interface IConcurrentIncutPointsForProductInstanceProvider : IConcurrentCalculationBlock<ProductInstanceId, Optional<SurfaceIncutPoints>>
{
}
