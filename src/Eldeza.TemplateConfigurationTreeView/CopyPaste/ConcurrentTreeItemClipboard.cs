using System.Diagnostics.CodeAnalysis;
using Eldeza.Clipboard;

namespace Eldeza.TemplateConfigurationTreeView.CopyPaste;

/// <summary>
/// A tree's clipboard: a copied item goes on the program's clipboard in its clipboard form, and
/// the pasters of the tree's item kinds restore and paste it.
/// </summary>
/// <typeparam name="TTreeItem">The tree's item type.</typeparam>
/// <typeparam name="TCopyableTreeItem">The tree's copyable item type.</typeparam>
public abstract class ConcurrentTreeItemClipboard<TTreeItem, TCopyableTreeItem> : IConcurrentTreeItemClipboard<TTreeItem, TCopyableTreeItem>
    where TTreeItem : ITemplateConfigurationTreeViewItem
    where TCopyableTreeItem : TTreeItem
{
    private readonly IConcurrentCustomClipboard _clipboard;
    private readonly IReadOnlyList<ITreeItemPaster<TTreeItem, TCopyableTreeItem>> _treeItemPasters;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="clipboard">the program's clipboard</param>
    /// <param name="treeItemPasters">the pasters of the tree's item kinds</param>
    protected ConcurrentTreeItemClipboard(IConcurrentCustomClipboard clipboard, IReadOnlyList<ITreeItemPaster<TTreeItem, TCopyableTreeItem>> treeItemPasters)
    {
        Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
        Guard.ThrowIf.Argument.IsNull(treeItemPasters, nameof(treeItemPasters));

        _clipboard = clipboard;
        _treeItemPasters = treeItemPasters;
    }

    /// <inheritdoc />
    public bool CanCopy(TTreeItem treeItem)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        return treeItem is TCopyableTreeItem && _clipboard.CanSetData(treeItem);
    }

    /// <inheritdoc />
    public void Copy(TTreeItem treeItem)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));
        if (treeItem is not TCopyableTreeItem)
        {
            throw new ArgumentException($"{treeItem.GetType().Name} cannot be copied", nameof(treeItem));
        }

        // The tree items' clipboard converters read no context when they serialize.
        _clipboard.SetData(treeItem, null);
    }

    /// <inheritdoc />
    public bool ContainsCopyOfType<TExpectedTreeItem>()
        where TExpectedTreeItem : TTreeItem
    {
        return _clipboard.TryGetDataType(out var dataType) && typeof(TExpectedTreeItem).IsAssignableFrom(dataType);
    }

    /// <inheritdoc />
    public bool CanPasteIn(TTreeItem treeItem)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        return TryGetPaster(treeItem, out _);
    }

    /// <inheritdoc />
    public void PasteIn(TTreeItem treeItem)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));
        if (!TryGetPaster(treeItem, out var paster))
        {
            throw new InvalidOperationException($"The clipboard holds no copy that can be pasted into {treeItem.GetType().Name}");
        }

        paster.PasteIn(treeItem);
    }

    /// <inheritdoc />
    public bool TryGetCopyThatWouldBePastedTo(TTreeItem destinationTreeItem, [MaybeNullWhen(false)] out TCopyableTreeItem copy)
    {
        Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));
        if (TryGetPaster(destinationTreeItem, out var paster))
        {
            return paster.TryGetCopyThatWouldBePastedTo(destinationTreeItem, out copy);
        }

        copy = default;
        return false;
    }

    /// <summary>
    /// The first paster that can paste the clipboard's copy into <paramref name="treeItem"/>.
    /// </summary>
    private bool TryGetPaster(TTreeItem treeItem, [MaybeNullWhen(false)] out ITreeItemPaster<TTreeItem, TCopyableTreeItem> paster)
    {
        paster = _treeItemPasters.FirstOrDefault(candidate => candidate.CanPasteIn(treeItem));
        return paster != null;
    }
}
