namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
/// Products of the repository that offer the level option.
/// </summary>
public interface IProductsWithLevelOptionData : IProductsWithFamilyData
{
}
