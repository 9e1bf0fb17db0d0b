/*
 * Handles a paste onto a property filter node. A property filter source is accepted only when its
 * PropertyId equals the target's, and it replaces the target inside the parent family filter. An
 * instance filter source is accepted when the tree controller reports that one can be added to or
 * replaced in the target. The source then becomes the target's nested child filter, either
 * replacing the one already there or being added as a new one. All changes go to the edit history
 * as operations.
 */
namespace Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;

using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using EditHistory.Operations;
using Prisarix.Common.Guard;
using Serialization;
using TreeItems;
using Visualization.EditHistory;
using Visualization.TreeItems;

/// <summary>
///     Pasting into <see cref="IfcMappingProfilePropertyFilterTreeItem"/>.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfilePropertyFilterTreeItemPaster : IfcMappingProfileTreeItemPasterBase<IfcMappingProfilePropertyFilterTreeItem>
{
    private readonly IConcurrentEditHistory _editHistory;
    /// <summary>
    /// The tree controller is only asked whether a nested instance filter may be added or replaced.
    /// This paster never uses it to change the tree.
    /// </summary>
    private readonly IIfcMappingProfileTreeController _treeController;
    
    #region Constructors
    
    /// <summary>
    ///     Paster into property filter.
    /// </summary>
    public IfcMappingProfilePropertyFilterTreeItemPaster(
        Eldeza.Clipboard.IConcurrentCustomClipboard clipboard,
        IIfcMappingProfileSerializationContextProvider serializationContextProvider,
        IConcurrentEditHistory editHistory,
        IIfcMappingProfileTreeController treeController) 
        : base(clipboard, serializationContextProvider)
    {
        Guard.ThrowIf.Argument.IsNull(treeController, nameof(treeController));
        Guard.ThrowIf.Argument.IsNull(editHistory, nameof(editHistory));
        Guard.ThrowIf.Argument.IsNull(serializationContextProvider, nameof(serializationContextProvider));
        Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
        
        _editHistory = editHistory;
        _treeController = treeController;
    }
    
    #endregion
    #region Methods
    /// <inheritdoc/>
    protected override bool CanPasteIn(IfcMappingProfilePropertyFilterTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
        Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));
        // For example, a source with PropertyId 5 can be pasted onto a target with PropertyId 5
        // but not onto one with PropertyId 6. An instance filter source depends on the controller,
        // and every other source type is refused.
        return sourceTreeItem switch
        {
            IfcMappingProfilePropertyFilterTreeItem sourceItem => destinationTreeItem.PropertyId == sourceItem.PropertyId,
            IfcMappingProfileInstanceFilterTreeItem => CanAddOrReplaceInstanceFilter(destinationTreeItem),
            _ => false
        };
    }
    
    /// <inheritdoc/>
    protected override void PasteInTreeItem(IfcMappingProfilePropertyFilterTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));
        Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
        // A source type that matches neither case falls through and the method returns with no
        // change and no exception, whereas the other pasters throw.
        switch (sourceTreeItem)
        {
            case IfcMappingProfilePropertyFilterTreeItem sourceFilterItem:
                ReplacePropertyFilter(destinationTreeItem, sourceFilterItem);
                return;
            case IfcMappingProfileInstanceFilterTreeItem sourceInstanceFilterItem:
                TryPasteInstanceFilterTreeItem(destinationTreeItem, sourceInstanceFilterItem);
                return;
        }
    }
    
    private void ReplacePropertyFilter(IfcMappingProfilePropertyFilterTreeItem oldTreeItem, IfcMappingProfilePropertyFilterTreeItem newTreeItem)
    {
        // A property filter can only be replaced inside a family filter. A missing parent or a
        // parent of any other type throws the "without parent" exception.
        if (!oldTreeItem.TryGetParent(out var parentTreeItem) || parentTreeItem is not IfcMappingProfileFamilyFilterTreeItem parentFamilyFilter)
        {
            throw new ArgumentException(paramName: nameof(oldTreeItem), message: "Cannot paste into the item without parent");
        }
        
        _editHistory.Execute(new ReplacePropertyFilterTreeItemOperation(
            parentTreeItem: parentFamilyFilter,
            oldChildTreeItem: oldTreeItem,
            newChildTreeItem: newTreeItem));
    }
    
    private void TryPasteInstanceFilterTreeItem(IfcMappingProfilePropertyFilterTreeItem destinationTreeItem, IfcMappingProfileInstanceFilterTreeItem sourceInstanceFilterItem)
    {
        // This repeats the controller check from CanPasteIn. If neither adding nor replacing is
        // allowed, the paste is dropped silently instead of throwing.
        if (!CanAddOrReplaceInstanceFilter(destinationTreeItem))
        {
            return;
        }
        
        // Whether a nested child filter already exists decides between the two operations. An
        // existing one is replaced by the source; otherwise the source is added as the nested
        // filter.
        if (destinationTreeItem.TryGetChildFilter(out var childFilter))
        {
            _editHistory.Execute(new ReplaceNestedInstanceFilterTreeItemOperation(
                parentTreeItem: destinationTreeItem,
                oldChildTreeItem: childFilter,
                newChildTreeItem: sourceInstanceFilterItem));
        }
        else
        {
            _editHistory.Execute(new AddCreatedNestedInstanceFilterTreeItemOperation(
                parentTreeItem: destinationTreeItem,
                childTreeItem: sourceInstanceFilterItem));
        }
    }
    
    /// <summary>
    /// Returns true when either capability is allowed. TryPasteInstanceFilterTreeItem then picks
    /// the operation by whether a child filter exists, not by which of the two capabilities the
    /// controller granted.
    /// </summary>
    private bool CanAddOrReplaceInstanceFilter(IfcMappingProfilePropertyFilterTreeItem destinationTreeItem) => _treeController.CanAddInstanceFilterTo(destinationTreeItem) || _treeController.CanReplaceInstanceFilterIn(destinationTreeItem);
    #endregion
}
