namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
/// Products of the repository that offer the connection point option.
/// </summary>
public interface IProductsWithConnectionPointOptionData : IProductsWithFamilyData
{
}
