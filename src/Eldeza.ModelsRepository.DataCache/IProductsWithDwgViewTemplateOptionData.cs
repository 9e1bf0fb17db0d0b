namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
/// Products of the repository that offer the DWG view template option.
/// </summary>
public interface IProductsWithDwgViewTemplateOptionData : IProductsWithFamilyData
{
}
