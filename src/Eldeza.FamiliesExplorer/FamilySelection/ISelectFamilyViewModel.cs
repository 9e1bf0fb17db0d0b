using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.FamiliesExplorer.FamilySelection;

/// <summary>
/// Модель представления окна выбора семейства.
/// </summary>
public interface ISelectFamilyViewModel
{
    /// <summary>
    /// Дерево семейств по категориям.
    /// </summary>
    IReadOnlyList<ITreeListBoxItem> Families { get; }

    /// <summary>
    /// Выбранный элемент дерева.
    /// </summary>
    ITreeListBoxItem SelectedItem { get; set; }

    /// <summary>
    /// Строка фильтра дерева.
    /// </summary>
    string RepositoryFilter { get; set; }

    /// <summary>
    /// Данные фасада выбранного семейства (или семейства выбранного свойства).
    /// </summary>
    IFamilyFacadeData SelectedFamilyFacadeData { get; }

    /// <summary>
    /// Показывает, доступен ли выбранный элемент.
    /// </summary>
    bool IsSelectedItemEnabled { get; }
}
