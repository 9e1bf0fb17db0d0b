namespace Eldeza.ServerUtils.ProgramRepository.Products;

/// <summary>
/// Поставщик чтения-записи продуктов-шаблонов программного репозитория.
/// </summary>
interface IConcurrentReadWriteTemplateProductDataProvider : IConcurrentTemplateProductDataProvider, IConcurrentReadWriteProgramProductProvider;
