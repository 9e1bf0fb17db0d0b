using System.Diagnostics.CodeAnalysis;

namespace Eldeza.TemplateConfigurationTreeView.CopyPaste;

/// <summary>
/// Pastes the copy the clipboard holds into tree items of one kind.
/// </summary>
/// <typeparam name="TTreeItem">The tree's item type.</typeparam>
/// <typeparam name="TCopyableTreeItem">The tree's copyable item type.</typeparam>
public interface ITreeItemPaster<in TTreeItem, TCopyableTreeItem>
    where TTreeItem : ITemplateConfigurationTreeViewItem
    where TCopyableTreeItem : TTreeItem
{
    /// <summary>
    /// The kind of tree item this paster pastes into.
    /// </summary>
    Type TreeItemType { get; }

    /// <summary>
    /// True when the clipboard holds a copy this paster can paste into <paramref name="treeItem"/>.
    /// </summary>
    bool CanPasteIn(TTreeItem treeItem);

    /// <summary>
    /// Pastes the clipboard's copy into <paramref name="treeItem"/>.
    /// </summary>
    void PasteIn(TTreeItem treeItem);

    /// <summary>
    /// Restores the clipboard's copy as it would be pasted into <paramref name="destinationTreeItem"/>.
    /// </summary>
    bool TryGetCopyThatWouldBePastedTo(TTreeItem destinationTreeItem, [MaybeNullWhen(false)] out TCopyableTreeItem copiedTreeItem);
}
