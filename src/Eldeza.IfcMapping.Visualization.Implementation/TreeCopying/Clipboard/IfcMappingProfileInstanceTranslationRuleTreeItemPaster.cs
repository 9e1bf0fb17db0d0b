/*
 * Handles a paste onto an instance translation rule node. It accepts two source kinds. An instance
 * translation rule source replaces the target inside its parent class translation rule. A family
 * translation rule source is placed inside the target: it replaces the first child with the same
 * FacadeId, or it is added as a new child when there is none. Each change reaches the shared edit
 * history as one operation.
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
///     Pasting into <see cref="IfcMappingProfileInstanceTranslationRuleTreeItem"/>.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfileInstanceTranslationRuleTreeItemPaster : IfcMappingProfileTreeItemPasterBase<IfcMappingProfileInstanceTranslationRuleTreeItem>
{
    /// <summary>
    /// This is the edit history through which every operation built by this paster is executed.
    /// </summary>
    private readonly IConcurrentEditHistory _editHistory;
    #region Constructors
    
    /// <summary>
    ///     Paster into instance translation rule.
    /// </summary>
    public IfcMappingProfileInstanceTranslationRuleTreeItemPaster(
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
    protected override bool CanPasteIn(IfcMappingProfileInstanceTranslationRuleTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
        // Only the source type is considered. Instance and family translation rules are accepted,
        // and every other kind returns false.
        return sourceTreeItem is IfcMappingProfileInstanceTranslationRuleTreeItem or IfcMappingProfileFamilyTranslationRuleTreeItem;
    }

    /// <inheritdoc />
    protected override void PasteInTreeItem(IfcMappingProfileInstanceTranslationRuleTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));
        Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
        // The dispatch matches the two types accepted by CanPasteIn. An instance rule replaces the
        // target, while a family rule is put into it. Anything else throws.
        switch (sourceTreeItem)
        {
            case IfcMappingProfileInstanceTranslationRuleTreeItem sourceInstanceFilterItem:
                ReplaceInstanceTranslationRuleTreeItem(destinationTreeItem, sourceInstanceFilterItem);
                return;
            case IfcMappingProfileFamilyTranslationRuleTreeItem sourceFamilyFilterItem:
                AddOrReplaceFamilyTranslationRuleTreeItem(destinationTreeItem, sourceFamilyFilterItem);
                return;
            default:
                throw new ArgumentException(paramName: nameof(sourceTreeItem), message: "Attempt to paste unexpected type");
        }
    }
    
    private void ReplaceInstanceTranslationRuleTreeItem(IfcMappingProfileInstanceTranslationRuleTreeItem oldTreeItem, IfcMappingProfileInstanceTranslationRuleTreeItem newTreeItem)
    {
        // Unlike the instance filter paster, this one accepts only a class translation rule as the
        // parent. A missing parent or any other parent type throws the same exception.
        if (!oldTreeItem.TryGetParent(out var parentTreeItem) || parentTreeItem is not IfcMappingProfileClassTranslationRuleTreeItem parentClassFilter)
        {
            throw new ArgumentException(paramName: nameof(oldTreeItem), message: "Cannot paste into the item without parent");
        }
        
        _editHistory.Execute(new ReplaceInstanceTranslationRuleTreeItemOperation(
            parentTreeItem: parentClassFilter,
            oldChildTreeItem: oldTreeItem,
            newChildTreeItem: newTreeItem));
    }
    
    private void AddOrReplaceFamilyTranslationRuleTreeItem(IfcMappingProfileInstanceTranslationRuleTreeItem parent, IfcMappingProfileFamilyTranslationRuleTreeItem newTreeItem)
    {
        // The comparison is made on FacadeId directly on each child. The first child whose id
        // equals the source's id is chosen. For example, with children of ids 3 and 8, pasting a
        // rule with id 8 replaces the second child, and pasting one with id 5 adds a new child.
        var existingTreeItem = parent.Items.FirstOrDefault(child => child.FacadeId == newTreeItem.FacadeId);
        // Any child found is passed on as the old item. The match is not checked for type here.
        if (existingTreeItem is {} existingFamilyFilter)
        {
            _editHistory.Execute(new ReplaceFamilyTranslationRuleTreeItemOperation(
                parentTreeItem: parent,
                oldChildTreeItem: existingFamilyFilter,
                newChildTreeItem: newTreeItem));
        }
        else
        {
           _editHistory.Execute(new AddCreatedFamilyTranslationRuleTreeItemOperation(
                parentTreeItem: parent,
                childTreeItem: newTreeItem));
        }
    }
    
    #endregion
}
