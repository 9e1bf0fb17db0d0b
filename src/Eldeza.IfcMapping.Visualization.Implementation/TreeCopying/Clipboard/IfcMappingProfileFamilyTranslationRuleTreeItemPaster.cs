/*
 * Handles a paste whose target is a family translation rule node. It mirrors the family filter
 * paster, but for translation rules. Only a family translation rule source is accepted, and it
 * replaces the target inside the target's parent instance translation rule. The change is passed
 * to the shared edit history as a single replace operation.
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
///     Pasting into <see cref="IfcMappingProfileFamilyTranslationRuleTreeItem"/>.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfileFamilyTranslationRuleTreeItemPaster : IfcMappingProfileTreeItemPasterBase<IfcMappingProfileFamilyTranslationRuleTreeItem>
{
    /// <summary>
    /// Every change made by this paster goes through Execute as an operation, so the tree is never
    /// edited directly here.
    /// </summary>
    private readonly IConcurrentEditHistory _editHistory;
    #region Constructors
    
    /// <summary>
    ///     Paster into family translation rule.
    /// </summary>
    public IfcMappingProfileFamilyTranslationRuleTreeItemPaster(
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
    protected override bool CanPasteIn(IfcMappingProfileFamilyTranslationRuleTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
    {
        // The destination is not examined. The answer depends only on whether the source is a
        // family translation rule.
        Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
        return sourceTreeItem is IfcMappingProfileFamilyTranslationRuleTreeItem;
    }
    
    /// <inheritdoc/>
    protected override void PasteInTreeItem(IfcMappingProfileFamilyTranslationRuleTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));
        Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));

        // This repeats the type check from CanPasteIn. An unexpected source throws instead of
        // being handed to the operation.
        if (sourceTreeItem is not IfcMappingProfileFamilyTranslationRuleTreeItem sourceFilterTreeItem)
        {
            throw new ArgumentException(paramName: nameof(sourceTreeItem), message: "Attempt to paste unexpected type");
        }
        
        // The parent must exist and must be an instance translation rule. If either test fails,
        // the method throws the "without parent" exception below. On success, the target is
        // swapped for the source in that parent's children.
        if (destinationTreeItem.TryGetParent(out var parentTreeItem) && parentTreeItem is IfcMappingProfileInstanceTranslationRuleTreeItem parentInstanceFilter)
        {
            _editHistory.Execute(new ReplaceFamilyTranslationRuleTreeItemOperation(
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
