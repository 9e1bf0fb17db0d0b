namespace Eldeza.ServerUtils.ProgramRepository.Products;

/// <summary>
/// Поставщик продуктов-шаблонов программного репозитория.
/// </summary>
public interface IConcurrentTemplateProductDataProvider : IConcurrentProgramProductProvider;
