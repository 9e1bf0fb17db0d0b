namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные уровня, созданного в проекте: то, что кэш уровней хранит для экземпляра уровня
/// </summary>
public interface ILevelData
{
}
