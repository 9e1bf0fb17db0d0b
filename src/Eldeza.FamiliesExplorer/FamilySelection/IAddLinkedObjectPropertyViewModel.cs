using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.FamiliesExplorer.FamilySelection;

/// <summary>
/// Модель представления окна добавления свойства связанного объекта в иерархию.
/// </summary>
public interface IAddLinkedObjectPropertyViewModel
{
    /// <summary>
    /// Свойства иерархии.
    /// </summary>
    ObservableCollection<PropertyInHierarchyData> PropertyDatas { get; }

    /// <summary>
    /// Выбранное свойство иерархии.
    /// </summary>
    PropertyInHierarchyData SelectedData { get; set; }

    /// <summary>
    /// Дерево свойств, ссылающихся на объекты.
    /// </summary>
    IReadOnlyList<ITreeListBoxItem> OptionsWithIdProperties { get; }

    /// <summary>
    /// Выбранное свойство дерева.
    /// </summary>
    ITreeListBoxItem SelectedProperty { get; set; }

    /// <summary>
    /// Строка фильтра дерева.
    /// </summary>
    string Filter { get; set; }

    /// <summary>
    /// Поднимает выбранное свойство иерархии.
    /// </summary>
    ICommand MoveUpCommand { get; }

    /// <summary>
    /// Опускает выбранное свойство иерархии.
    /// </summary>
    ICommand MoveDownCommand { get; }

    /// <summary>
    /// Удаляет выбранное свойство иерархии.
    /// </summary>
    ICommand RemoveCommand { get; }
}
