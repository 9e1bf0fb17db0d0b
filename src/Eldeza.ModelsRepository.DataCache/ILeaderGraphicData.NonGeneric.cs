namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные выноски, участвующие в расчете отрисовки, без типа её фасада.
/// </summary>
public interface ILeaderGraphicData : IDrawableFamilyData
{
}
