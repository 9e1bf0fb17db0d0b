namespace Eldeza.FamiliesExplorer.TreeItems;

/// <summary>
/// Элемент дерева семейств (категория, семейство или свойство), для которого строится контекстное меню.
/// </summary>
public interface IFamilyExplorerTreeItem;
