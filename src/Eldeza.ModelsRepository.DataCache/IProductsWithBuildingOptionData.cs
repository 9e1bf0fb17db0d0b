namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
/// Products of the repository that offer the building option.
/// </summary>
public interface IProductsWithBuildingOptionData : IProductsWithFamilyData
{
}
