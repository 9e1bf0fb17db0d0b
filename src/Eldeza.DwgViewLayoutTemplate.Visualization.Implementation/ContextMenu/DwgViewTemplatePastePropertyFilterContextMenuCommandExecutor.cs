/*
 * Context-menu executor that pastes a copied property filter into a pasting-target tree item.
 * Availability needs two things: the shared clipboard must hold a PropertyFilterTreeItem copy, and
 * it must accept the given target. Once both hold, the clipboard carries out the paste.
 */
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.ContextMenu;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

[ContextMenuCommand(typeof(DwgViewTemplatePastePropertyFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class
    DwgViewTemplatePastePropertyFilterContextMenuCommandExecutor : DwgViewTemplateContextMenuCommandExecutor<
        IDwgViewTemplatePastingTargetTreeItem>
{
    private readonly IConcurrentDwgViewTemplateTreeItemClipboard _clipboard;

    public DwgViewTemplatePastePropertyFilterContextMenuCommandExecutor(
        IConcurrentDwgViewTemplateTreeItemClipboard clipboard)
    {
        Guard.ThrowIf.Argument.IsNull(clipboard);

        _clipboard = clipboard;
    }

    protected override bool CanExecuteInner(IDwgViewTemplatePastingTargetTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Order matters only for evaluation: the type check runs first, and CanPasteIn is
        // consulted only when it passes. The namespace is spelled out because this file imports
        // Visualization.TreeItems, not Implementation.TreeItems.
        return _clipboard.ContainsCopyOfType<Implementation.TreeItems.PropertyFilterTreeItem>()
               && _clipboard.CanPasteIn(item);
    }

    protected override void ExecuteInner(IDwgViewTemplatePastingTargetTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // No item type is passed here, so the clipboard alone decides what is inserted into the
        // target.
        _clipboard.PasteIn(item);
    }
}
