namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Устаревший шаблон выноски
/// </summary>
public interface IOutdatedLeaderTemplateData
{
    /// <summary>
    ///     Имя шаблона
    /// </summary>
    string Name { get; }
}
