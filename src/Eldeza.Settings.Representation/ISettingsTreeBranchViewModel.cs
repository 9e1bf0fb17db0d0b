namespace Eldeza.Settings.Representation;

/// <summary>
/// Модель представления ветви дерева настроек, которая редактирует свои параметры.
/// </summary>
public interface ISettingsTreeBranchViewModel
{
    /// <summary>
    /// Сохраняет измененные параметры ветви.
    /// </summary>
    void Save();
}
