using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.FamiliesExplorer.FamilySelection;

/// <summary>
/// Модель представления выбора семейства.
/// </summary>
public interface ISelectGuaranteedOrAnyFamilyViewModel
{
    /// <summary>
    /// Выбранный элемент дерева.
    /// </summary>
    ITreeListBoxItem SelectedItem { get; set; }
}
