using Eldeza.Clipboard;

namespace Eldeza.TemplateConfigurationTreeView.CopyPaste;

/// <summary>
/// Gives the context a copy on the clipboard is restored in when it is pasted onto a tree item
/// (what the pasted item will sit under, the model data it refers to).
/// </summary>
/// <typeparam name="TTreeItem">The tree's item type.</typeparam>
public interface ITreeItemSerializationContextProvider<in TTreeItem>
    where TTreeItem : ITemplateConfigurationTreeViewItem
{
    /// <summary>
    /// The context a copy of <paramref name="copyType"/> is restored in when pasted onto
    /// <paramref name="itemToPasteTo"/>; null when such a copy has no place there.
    /// </summary>
    ISerializationContext? GetSerializationContext(TTreeItem itemToPasteTo, Type copyType);
}
