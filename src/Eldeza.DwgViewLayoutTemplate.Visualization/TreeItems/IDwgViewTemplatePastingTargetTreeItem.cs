namespace Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

/// <summary>
/// An item of the DWG view template tree that a copied item is pasted into or beside.
/// </summary>
public interface IDwgViewTemplatePastingTargetTreeItem : IDwgViewTemplateTreeItem
{
    /// <summary>
    /// Gets the text telling why nothing the clipboard holds is pasted onto this item.
    /// </summary>
    string PasteTargetDisabledDescription { get; }
}
