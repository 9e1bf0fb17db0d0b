using System.Collections.Generic;

namespace Eldeza.Settings.Representation;

/// <summary>
/// Элемент дерева настроек: ветвь с дочерними элементами и (или) лист с моделью представления настроек.
/// </summary>
public sealed class SettingsTreeItem
{
    /// <summary>
    /// Создает элемент дерева настроек.
    /// </summary>
    /// <param name="name"> Отображаемое имя элемента. </param>
    /// <param name="branchChildren"> Дочерние элементы; null у листа. </param>
    /// <param name="settingsViewModel"> Модель представления настроек; null у группирующей ветви. </param>
    public SettingsTreeItem(string name,
                            IReadOnlyList<SettingsTreeItem>? branchChildren,
                            ISettingsTreeBranchViewModel? settingsViewModel = null)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        Name = name;
        BranchChildren = branchChildren;
        SettingsViewModel = settingsViewModel;
    }

    /// <summary>
    /// Отображаемое имя элемента.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Дочерние элементы; null у листа.
    /// </summary>
    public IReadOnlyList<SettingsTreeItem>? BranchChildren { get; }

    /// <summary>
    /// Модель представления настроек; null у группирующей ветви.
    /// </summary>
    public ISettingsTreeBranchViewModel? SettingsViewModel { get; }
}
