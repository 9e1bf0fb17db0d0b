/*
 * Handles a paste whose target is a family filter node. Only another family filter is accepted as
 * the source. The paste does not write into the target; it swaps the target for the source inside
 * the parent instance filter. CanPasteIn checks only the source type. PasteInTreeItem repeats that
 * check, finds the target's parent and passes one replace operation to the shared edit history.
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
///     Pasting into <see cref="IfcMappingProfileFamilyFilterTreeItem"/>.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfileFamilyFilterTreeItemPaster : IfcMappingProfileTreeItemPasterBase<IfcMappingProfileFamilyFilterTreeItem>
{
    /// <summary>
    /// Every change this paster makes goes through Execute as an operation object, so the tree
    /// items are never modified directly here.
    /// </summary>
    private readonly IConcurrentEditHistory _editHistory;
    #region Constructors
    
    /// <summary>
    ///     Paster into family filter.
    /// </summary>
    public IfcMappingProfileFamilyFilterTreeItemPaster(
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

    /// <inheritdoc/>
    protected override bool CanPasteIn(IfcMappingProfileFamilyFilterTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
    {
        // Only the source is null-checked because the destination is not looked at: any family
        // filter target accepts any family filter source, and every other source type yields
        // false.
        Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
        return sourceTreeItem is IfcMappingProfileFamilyFilterTreeItem;
    }
    
    /// <inheritdoc/>
    protected override void PasteInTreeItem(IfcMappingProfileFamilyFilterTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));
        Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));

        // This repeats the CanPasteIn type check, so a source of the wrong kind throws here
        // instead of reaching the operation with a bad cast.
        if (sourceTreeItem is not IfcMappingProfileFamilyFilterTreeItem sourceFilterTreeItem)
        {
            throw new ArgumentException(paramName: nameof(sourceTreeItem), message: "Attempt to paste unexpected type");
        }
        
        // A missing parent and a parent that is not an instance filter both lead to the same
        // "without parent" exception. The replacement happens in the parent's child list, so the
        // target node is swapped out for the source node.
        if (destinationTreeItem.TryGetParent(out var parentTreeItem) && parentTreeItem is IfcMappingProfileInstanceFilterTreeItem parentInstanceFilter)
        {
            _editHistory.Execute(new ReplaceFamilyFilterTreeItemOperation(
                parentTreeItem: parentInstanceFilter, 
                oldChildTreeItem: destinationTreeItem,
                newChildTreeItem: sourceFilterTreeItem));
        }
        else
        {
            throw new ArgumentException(paramName: nameof(destinationTreeItem), message: "Cannot paste into the item without parent");
        }
    }
    
    #endregion
}
