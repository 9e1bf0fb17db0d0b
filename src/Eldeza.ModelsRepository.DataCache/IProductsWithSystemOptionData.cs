namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
/// Products of the repository that offer the system option.
/// </summary>
public interface IProductsWithSystemOptionData : IProductsWithFamilyData
{
}
