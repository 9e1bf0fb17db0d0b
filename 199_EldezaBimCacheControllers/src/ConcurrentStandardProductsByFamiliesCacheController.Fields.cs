using Eldeza.ServerUtils.ProgramRepository.Products;

namespace Eldeza.Bim.CacheControllers;

internal sealed partial class ConcurrentStandardProductsByFamiliesCacheController
{
    /// <summary>
    /// Источник стандартных изделий, сгруппированных по семействам.
    /// </summary>
    private readonly IConcurrentStandardProductsRepositoryDataProvider _standardProductsRepositoryDataProvider;
}
