using System.Diagnostics.CodeAnalysis;

namespace Eldeza.TemplateConfigurationTreeView.CopyPaste;

/// <summary>
/// Copies tree items to the clipboard and pastes the copy into tree items.
/// </summary>
/// <typeparam name="TTreeItem">The tree's item type.</typeparam>
/// <typeparam name="TCopyableTreeItem">The tree's copyable item type.</typeparam>
public interface IConcurrentTreeItemClipboard<TTreeItem, TCopyableTreeItem>
    where TTreeItem : ITemplateConfigurationTreeViewItem
    where TCopyableTreeItem : TTreeItem
{
    /// <summary>
    /// True when <paramref name="treeItem"/> can be put on the clipboard.
    /// </summary>
    bool CanCopy(TTreeItem treeItem);

    /// <summary>
    /// Puts a copy of <paramref name="treeItem"/> on the clipboard, in place of what it held.
    /// </summary>
    void Copy(TTreeItem treeItem);

    /// <summary>
    /// True when the clipboard holds a copy of a <typeparamref name="TExpectedTreeItem"/>.
    /// </summary>
    bool ContainsCopyOfType<TExpectedTreeItem>()
        where TExpectedTreeItem : TTreeItem;

    /// <summary>
    /// True when one of the pasters can paste the clipboard's copy into <paramref name="treeItem"/>.
    /// </summary>
    bool CanPasteIn(TTreeItem treeItem);

    /// <summary>
    /// Pastes the clipboard's copy into <paramref name="treeItem"/>.
    /// </summary>
    void PasteIn(TTreeItem treeItem);

    /// <summary>
    /// Restores the clipboard's copy as it would be pasted into <paramref name="destinationTreeItem"/>.
    /// </summary>
    bool TryGetCopyThatWouldBePastedTo(TTreeItem destinationTreeItem, [MaybeNullWhen(false)] out TCopyableTreeItem copy);
}
