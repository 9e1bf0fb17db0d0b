namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
/// Products of the repository that offer the table view profile option.
/// </summary>
public interface IProductsWithTableViewProfileOptionData : IProductsWithFamilyData
{
}
