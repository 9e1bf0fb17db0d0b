/*
 * Handles a paste onto an instance filter node, which accepts two source kinds with different
 * results. An instance filter source replaces the target in whatever holds it: a class translation
 * rule or a property filter, each with its own replace operation. A family filter source is placed
 * inside the target instead. It replaces an existing child with the same facade id, or it is added
 * as a new child. Every change is passed to the shared edit history as one operation.
 */
namespace Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;

using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using EditHistory.Operations;
using Prisarix.Extensions;
using Prisarix.Common.Guard;
using Serialization;
using TreeItems;
using Visualization.EditHistory;
using Visualization.TreeItems;

/// <summary>
///     Pasting into <see cref="IfcMappingProfileInstanceFilterTreeItem"/>.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfileInstanceFilterTreeItemPaster : IfcMappingProfileTreeItemPasterBase<IfcMappingProfileInstanceFilterTreeItem>
{
    /// <summary>
    /// All tree changes from this paster are sent through this history as operation objects.
    /// </summary>
    private readonly IConcurrentEditHistory _editHistory;
    
    #region Constructors
    
    /// <summary>
    ///     Paster into instance filter.
    /// </summary>
    public IfcMappingProfileInstanceFilterTreeItemPaster(
        Eldeza.Clipboard.IConcurrentCustomClipboard clipboard,
        IIfcMappingProfileSerializationContextProvider serializationContextProvider,
        IConcurrentEditHistory editHistory) 
        : base(clipboard, serializationContextProvider)
    {
        Guard.ThrowIf.Argument.IsNull(editHistory, nameof(editHistory));
        Guard.ThrowIf.Argument.IsNull(serializationContextProvider, nameof(serializationContextProvider));
        Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));

        _editHistory = editHistory;
    }
    
    #endregion
    #region Methods

    /// <inheritdoc />
    protected override bool CanPasteIn(IfcMappingProfileInstanceFilterTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
        // Only the source type decides the result. The destination instance filter is not examined
        // here.
        return sourceTreeItem is IfcMappingProfileInstanceFilterTreeItem or IfcMappingProfileFamilyFilterTreeItem;
    }

    /// <inheritdoc />
    protected override void PasteInTreeItem(IfcMappingProfileInstanceFilterTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));
        Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
        // Dispatches on the concrete source type. An instance filter replaces the target itself,
        // while a family filter goes into the target. Any other type throws.
        switch (sourceTreeItem)
        {
            case IfcMappingProfileInstanceFilterTreeItem sourceInstanceFilterItem:
                ReplaceInstanceFilterTreeItem(destinationTreeItem, sourceInstanceFilterItem);
                return;
            case IfcMappingProfileFamilyFilterTreeItem sourceFamilyFilterItem:
                AddOrReplaceFamilyFilterTreeItem(destinationTreeItem, sourceFamilyFilterItem);
                return;
            default:
                throw new ArgumentException(paramName: nameof(sourceTreeItem), message: "Attempt to paste unexpected type");
        }
    }
    
    private void ReplaceInstanceFilterTreeItem(IfcMappingProfileInstanceFilterTreeItem oldTreeItem, IfcMappingProfileInstanceFilterTreeItem newTreeItem)
    {
        // An item with no parent has no container to be replaced in, so the paste throws here.
        if (!oldTreeItem.TryGetParent(out var parentTreeItem))
        {
            throw new ArgumentException(paramName: nameof(oldTreeItem), message: "Cannot paste into the item without parent");
        }
        // The operation depends on the container. A class translation rule holds instance filters
        // as children, while a property filter holds a nested instance filter. Any other parent
        // type matches no case, so the paste does nothing and raises no exception.
        switch (parentTreeItem)
        {
            case IfcMappingProfileClassTranslationRuleTreeItem parentClassFilter:
                _editHistory.Execute(new ReplaceInstanceFilterTreeItemOperation(
                    parentTreeItem: parentClassFilter,
                    oldChildTreeItem: oldTreeItem, 
                    newChildTreeItem: newTreeItem));
                break;
            case IfcMappingProfilePropertyFilterTreeItem parentPropertyFilter:
                _editHistory.Execute(new ReplaceNestedInstanceFilterTreeItemOperation(
                    parentTreeItem: parentPropertyFilter,
                    oldChildTreeItem: oldTreeItem,
                    newChildTreeItem: newTreeItem));
                break;
        }
    }
    
    private void AddOrReplaceFamilyFilterTreeItem(IfcMappingProfileInstanceFilterTreeItem parent, IfcMappingProfileFamilyFilterTreeItem newTreeItem)
    {
        // Null children are skipped before the comparison, and children are matched by
        // FacadeData.FacadeId. For example, if a family filter with facade id 7 is pasted onto an
        // instance filter that already holds a child with id 7, that child is replaced and no
        // second one is added.
        var existingTreeItem = parent.Items.WhereNotNull().FirstOrDefault(child => child.FacadeData.FacadeId == newTreeItem.FacadeData.FacadeId);
        // If the match is not a family filter, the as-cast yields null. That case is treated like
        // no match, and the source is added as a new child.
        if (existingTreeItem as IfcMappingProfileFamilyFilterTreeItem is {} existingFamilyFilter)
        {
            _editHistory.Execute(new ReplaceFamilyFilterTreeItemOperation(
                parentTreeItem: parent,
                oldChildTreeItem: existingFamilyFilter,
                newChildTreeItem: newTreeItem));
        }
        else
        {
           _editHistory.Execute(new AddCreatedFamilyFilterTreeItemOperation(
                parentTreeItem: parent,
                childTreeItem: newTreeItem));
        }
    }
    
    #endregion
}
