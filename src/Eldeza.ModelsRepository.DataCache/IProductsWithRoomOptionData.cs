namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
/// Products of the repository that offer the room option.
/// </summary>
public interface IProductsWithRoomOptionData : IProductsWithFamilyData
{
}
