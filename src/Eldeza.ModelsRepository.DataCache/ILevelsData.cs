namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные об уровнях изделия: то, что кэш уровней изделия хранит для изделия
/// </summary>
public interface ILevelsData
{
}
