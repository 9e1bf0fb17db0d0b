namespace Eldeza.ServerUtils.ProgramRepository.Products;

/// <summary>
/// Поставщик чтения-записи стандартных продуктов программного репозитория.
/// </summary>
interface IConcurrentReadWriteStandardProductDataProvider : IConcurrentStandardProductsRepositoryDataProvider, IConcurrentReadWriteProgramProductProvider;
