/*
 * Context-menu executor that copies a family filter tree item into the shared tree-item clipboard.
 * The attribute links it to its descriptor and the project lifetime tag. It is typed to
 * FamilyFilterTreeItemBase rather than to one concrete item class, and it hands both the
 * availability check and the copy itself to the clipboard.
 */
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.ContextMenu;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

[ContextMenuCommand(typeof(DwgViewTemplateCopyFamilyFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class
    DwgViewTemplateCopyFamilyFilterContextMenuCommandExecutor : DwgViewTemplateContextMenuCommandExecutor<FamilyFilterTreeItemBase>
{
    private readonly IConcurrentDwgViewTemplateTreeItemClipboard _clipboard;

    public DwgViewTemplateCopyFamilyFilterContextMenuCommandExecutor(IConcurrentDwgViewTemplateTreeItemClipboard clipboard)
    {
        Guard.ThrowIf.Argument.IsNull(clipboard);

        _clipboard = clipboard;
    }

    /// <summary>
    /// Whether the entry is enabled comes only from the clipboard's CanCopy; the executor adds no
    /// rule beyond rejecting a null item.
    /// </summary>
    protected override bool CanExecuteInner(FamilyFilterTreeItemBase item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        return _clipboard.CanCopy(item);
    }

    protected override void ExecuteInner(FamilyFilterTreeItemBase item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The clipboard receives the item itself, and what it stores is left to the clipboard.
        _clipboard.Copy(item);
    }
}
