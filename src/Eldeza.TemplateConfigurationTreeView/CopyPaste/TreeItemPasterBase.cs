using System.Diagnostics.CodeAnalysis;
using Eldeza.Clipboard;

namespace Eldeza.TemplateConfigurationTreeView.CopyPaste;

/// <summary>
/// A paster into tree items of <typeparamref name="TDestinationTreeItem"/>: the clipboard's copy is
/// restored in the context the destination gives, and the derived paster decides whether it fits and
/// how it goes in.
/// </summary>
/// <typeparam name="TTreeItem">The tree's item type.</typeparam>
/// <typeparam name="TCopyableTreeItem">The tree's copyable item type.</typeparam>
/// <typeparam name="TDestinationTreeItem">The kind of item pasted into.</typeparam>
public abstract class TreeItemPasterBase<TTreeItem, TCopyableTreeItem, TDestinationTreeItem> : ITreeItemPaster<TTreeItem, TCopyableTreeItem>
    where TTreeItem : ITemplateConfigurationTreeViewItem
    where TCopyableTreeItem : TTreeItem
    where TDestinationTreeItem : class, TTreeItem
{
    private readonly IConcurrentCustomClipboard _clipboard;
    private readonly ITreeItemSerializationContextProvider<TTreeItem> _serializationContextProvider;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="clipboard">the program's clipboard</param>
    /// <param name="serializationContextProvider">gives the context the copy is restored in</param>
    protected TreeItemPasterBase(IConcurrentCustomClipboard clipboard, ITreeItemSerializationContextProvider<TTreeItem> serializationContextProvider)
    {
        Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
        Guard.ThrowIf.Argument.IsNull(serializationContextProvider, nameof(serializationContextProvider));

        _clipboard = clipboard;
        _serializationContextProvider = serializationContextProvider;
    }

    /// <inheritdoc />
    public virtual Type TreeItemType => typeof(TDestinationTreeItem);

    /// <inheritdoc />
    public bool CanPasteIn(TTreeItem treeItem)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        return treeItem is TDestinationTreeItem destinationTreeItem
            && TryGetCopyThatWouldBePastedTo(treeItem, out var copy)
            && CanPasteIn(destinationTreeItem, copy);
    }

    /// <inheritdoc />
    public void PasteIn(TTreeItem treeItem)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));
        if (treeItem is not TDestinationTreeItem destinationTreeItem)
        {
            throw new ArgumentException($"{GetType().Name} pastes into {typeof(TDestinationTreeItem).Name} only", nameof(treeItem));
        }

        if (!TryGetCopyThatWouldBePastedTo(treeItem, out var copy))
        {
            throw new InvalidOperationException($"The clipboard holds no copy that can be pasted into {typeof(TDestinationTreeItem).Name}");
        }

        PasteInTreeItem(destinationTreeItem, copy);
    }

    /// <inheritdoc />
    public bool TryGetCopyThatWouldBePastedTo(TTreeItem destinationTreeItem, [MaybeNullWhen(false)] out TCopyableTreeItem copiedTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));
        copiedTreeItem = default;
        if (destinationTreeItem is not TDestinationTreeItem || !_clipboard.TryGetDataType(out var copyType))
        {
            return false;
        }

        var context = _serializationContextProvider.GetSerializationContext(destinationTreeItem, copyType);
        if (context == null || !_clipboard.TryGetData(context, out var data) || data is not TCopyableTreeItem copy)
        {
            return false;
        }

        copiedTreeItem = copy;
        return true;
    }

    /// <summary>
    /// True when <paramref name="sourceTreeItem"/>, the restored copy, can be pasted into <paramref name="destinationTreeItem"/>.
    /// </summary>
    protected abstract bool CanPasteIn(TDestinationTreeItem destinationTreeItem, TCopyableTreeItem sourceTreeItem);

    /// <summary>
    /// Pastes <paramref name="sourceTreeItem"/>, the restored copy, into <paramref name="destinationTreeItem"/>.
    /// </summary>
    protected abstract void PasteInTreeItem(TDestinationTreeItem destinationTreeItem, TCopyableTreeItem sourceTreeItem);
}
