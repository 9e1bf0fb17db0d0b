/*
 * Checks and applies structural edits to a mapping-profile tree: adding and removing class
 * translation rules, instance filters, family filters and family translation rules, and moving
 * movable items up or down among their siblings. Each public edit method has a matching Can...
 * predicate that decides from the item's type and, for removals, its parent's type. When that
 * check fails, most edit methods return silently. New items come from the tree item factory, and
 * every change is wrapped in an operation passed to the edit history's Execute, so the controller
 * never changes the tree directly.
 */
namespace Eldeza.IfcMapping.Visualization.Implementation;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.TemplateConfigurationTreeView;
using Prisarix.Common.Guard;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;


/// <summary>
/// Created per request within the project lifetime scope; it keeps no state beyond the two injected
/// services, so instances are interchangeable.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfileTreeController : IIfcMappingProfileTreeController {
   
    /// <summary>
    /// Receives every add, remove and move operation built here through Execute.
    /// </summary>
    private readonly IConcurrentEditHistory _editHistory;
    /// <summary>
    /// Builds the new child for each Add... method from the typed parent; the parent and the new
    /// item then go into the add operation.
    /// </summary>
    private readonly IConcurrentIfcMappingProfileTreeItemFactory _treeItemFactory;
    
    public IfcMappingProfileTreeController(IConcurrentEditHistory editHistory, IConcurrentIfcMappingProfileTreeItemFactory treeItemFactory) {
        Guard.ThrowIf.Argument.IsNull(treeItemFactory);
        Guard.ThrowIf.Argument.IsNull(editHistory);

        _editHistory = editHistory;
        _treeItemFactory = treeItemFactory;
    }

    public bool CanAddClassTranslationRuleTo(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);

        return item is IfcMappingProfileVersionTreeItem;
    }
    
    /// <summary>
    /// The pattern match repeats the type test from CanAddClassTranslationRuleTo to get a typed
    /// parent; any non-version item leaves the tree unchanged.
    /// </summary>
    public void AddClassTranslationRuleTo(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);
        
        if(CanAddClassTranslationRuleTo(item) is false || item is not IfcMappingProfileVersionTreeItem parentItem) {
            return;
        }

        var addedItem = _treeItemFactory.CreateClassTranslationRuleTreeItem(
            parent: parentItem);

        _editHistory.Execute(new AddCreatedClassTranslationRuleTreeItemOperation(parentItem, addedItem));
    }

    public bool CanRemoveClassTranslationRule(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);

        // A class translation rule is removable only if it has a parent and that parent is a
        // version item; a rule whose TryGetParent fails is not removable.
        return this.HasParentAndIsTypeOf(item, out IfcMappingProfileClassTranslationRuleTreeItem? _, out var parent) &&
            parent is IfcMappingProfileVersionTreeItem;
    }
    
    public void RemoveClassTranslationRule(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);
        
        if(!this.HasParentAndIsTypeOf(item, out IfcMappingProfileClassTranslationRuleTreeItem? classTranslationRuleTreeItem, out var parent)) {
            return;
        }
        
        if(parent is not IfcMappingProfileVersionTreeItem parentVersion) {
            return;
        }

        _editHistory.Execute(new RemoveClassTranslationRuleTreeItemOperation(parentVersion, classTranslationRuleTreeItem));
    }
    
    public bool CanAddInstanceFilterTo(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);

        if(item is IfcMappingProfileClassTranslationRuleTreeItem) {
            return true;
        }

        // A linked-object property filter accepts a new nested instance filter only while Items is
        // empty, and CanReplaceInstanceFilterIn applies only when it holds exactly one; with two
        // or more items neither is offered.
        return item is IfcMappingProfilePropertyFilterTreeItem { IsLinkedObjectProperty: true, Items.Count: 0 };
    }

    public bool CanReplaceInstanceFilterIn(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);
        
        return item is IfcMappingProfilePropertyFilterTreeItem { IsLinkedObjectProperty: true, Items.Count: 1 };
    }
    
    public void AddInstanceFilterTo(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);

        if(CanAddInstanceFilterTo(item) is false) {
            return;
        }
        
        // The two accepted parent kinds lead to different operations: a direct filter under a
        // class translation rule, or a nested filter under a linked-object property filter.
        if(item is IfcMappingProfileClassTranslationRuleTreeItem translationRuleTreeItem) {
            var addedItem = _treeItemFactory.CreateInstanceFilterTreeItem(
                parent: translationRuleTreeItem);

            _editHistory.Execute(new AddCreatedInstanceFilterTreeItemOperation(translationRuleTreeItem, addedItem));
        }
        else if(item is IfcMappingProfilePropertyFilterTreeItem linkedObjectPropertyTreeItem) {
            var addedItem = _treeItemFactory.CreateInstanceFilterTreeItem(parent: linkedObjectPropertyTreeItem);

            _editHistory.Execute(new AddCreatedNestedInstanceFilterTreeItemOperation(linkedObjectPropertyTreeItem, addedItem));
        }
        else {
            // CanAddInstanceFilterTo admits only the two types handled above, so this throw is
            // reached only if that predicate and these branches stop agreeing.
            throw new InvalidOperationException($"Attempt to add an instance filter to a node of unexpected type: {item.GetType()}");
        }
    }
    
    public bool CanAddFamilyFilterTo(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);

        return item is IfcMappingProfileInstanceFilterTreeItem;
    }

    public void AddFamilyFilterTo(IIfcMappingProfileTreeItem item, IFamilyFacadeData familyFacadeData) {
        Guard.ThrowIf.Argument.IsNull(familyFacadeData);
        Guard.ThrowIf.Argument.IsNull(item);

        if(CanAddFamilyFilterTo(item) is false || item is not IfcMappingProfileInstanceFilterTreeItem parentItem) {
            return;
        }

        var addedItem = _treeItemFactory.CreateFamilyFilterTreeItem(parentItem, familyFacadeData);

        _editHistory.Execute(new AddCreatedFamilyFilterTreeItemOperation(parentItem, addedItem));
    }

    public bool CanRemoveInstanceFilter(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);

        if(!this.HasParentAndIsTypeOf(item, out IfcMappingProfileInstanceFilterTreeItem? instanceFilterTreeItem, out var parent)) {
            return false;
        }

        // Besides the type checks, the parent must still list the filter in Children, so an item
        // whose parent link points at a node that no longer contains it is not removable.
        return parent switch {
            IfcMappingProfileClassTranslationRuleTreeItem ruleTreeItem => ruleTreeItem.Children.Contains(instanceFilterTreeItem),
            IfcMappingProfilePropertyFilterTreeItem propertyFilterTreeItem => propertyFilterTreeItem.Children.Contains(instanceFilterTreeItem),
            _ => false
        };
    }

    /// <summary>
    /// Unlike the other removals, this does not call its Can... predicate: it skips the Children
    /// membership check and throws ArgumentException for an unexpected parent type instead of
    /// returning.
    /// </summary>
    public void RemoveInstanceFilter(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);

        if(!this.HasParentAndIsTypeOf(item, out IfcMappingProfileInstanceFilterTreeItem? instanceFilterTreeItem, out var parent)) {
            return;
        }
        
        if(parent is IfcMappingProfileClassTranslationRuleTreeItem parentRuleItem) {
            _editHistory.Execute(new RemoveInstanceFilterTreeItemOperation(parentRuleItem, instanceFilterTreeItem));
        }
        else if(parent is IfcMappingProfilePropertyFilterTreeItem parentLinkedObjectPropertyItem) {
            _editHistory.Execute(new RemoveNestedInstanceFilterTreeItemOperation(parentLinkedObjectPropertyItem, instanceFilterTreeItem));
        }
        else {
            throw new ArgumentException($"Unexpected parent type {parent.GetType()}");
        }
    }

    public bool CanRemoveFamilyFilter(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);

        // Family filters are removable only from under an instance filter parent.
        return this.HasParentAndIsTypeOf(item, out IfcMappingProfileFamilyFilterTreeItem? _, out var parent) &&
            parent is IfcMappingProfileInstanceFilterTreeItem;
    }

    public void RemoveFamilyFilter(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);
        
        if(!this.HasParentAndIsTypeOf(item, out IfcMappingProfileFamilyFilterTreeItem? familyFacadeTreeItem, out var parent)) {
            return;
        }
        
        if(parent is not IfcMappingProfileInstanceFilterTreeItem parentInstanceItem) {
            return;
        }
        
        _editHistory.Execute(new RemoveFamilyFilterTreeItemOperation(parentInstanceItem, familyFacadeTreeItem));
    }

    public bool CanAddFamilyTranslationRuleTo(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);

        return item is IfcMappingProfileInstanceTranslationRuleTreeItem;
    }

    public void AddFamilyTranslationRuleTo(IIfcMappingProfileTreeItem item, IFamilyFacadeData familyFacadeData) {
        Guard.ThrowIf.Argument.IsNull(familyFacadeData);
        Guard.ThrowIf.Argument.IsNull(item);

        if(CanAddFamilyTranslationRuleTo(item) is false || 
           item is not IfcMappingProfileInstanceTranslationRuleTreeItem translationRuleTreeItem) {

            return;
        }
        
        // The family data is passed to the factory, so the new rule item is built from it.
        var addedItem = _treeItemFactory.CreateFamilyTranslationRuleTreeItem(
            parent: translationRuleTreeItem,
            familyFacadeData: familyFacadeData);

        _editHistory.Execute(new AddCreatedFamilyTranslationRuleTreeItemOperation(translationRuleTreeItem, addedItem));
    }

    public bool CanRemoveFamilyTranslationRule(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);

        return this.HasParentAndIsTypeOf(item, out IfcMappingProfileFamilyTranslationRuleTreeItem? _, out var parent) &&
            parent is IfcMappingProfileInstanceTranslationRuleTreeItem;
    }

    public void RemoveFamilyTranslationRule(IIfcMappingProfileTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);

        if(!this.HasParentAndIsTypeOf(item, out IfcMappingProfileFamilyTranslationRuleTreeItem? familyFacadeTreeItem, out var parent)) {
            return;
        }
        
        if(parent is not IfcMappingProfileInstanceTranslationRuleTreeItem parentInstanceItem) {
            return;
        }

        _editHistory.Execute(new RemoveFamilyTranslationRuleTreeItemOperation(parentInstanceItem, familyFacadeTreeItem));
    }
    
    public bool CanMoveUp(IIfcMappingProfileMovableTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);

        // The parent alone decides whether the item can move up; no extra rule applies here,
        // unlike CanMoveDown.
        return item.Parent.CanMoveUp(item);
    }
    
    public void MoveUp(IIfcMappingProfileMovableTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);
        
        if(CanMoveUp(item) is false) {
            return;
        }

        // Undo moves the same item back down one slot, restoring the order: an item moved from
        // index 2 to 1 returns to index 2.
        _editHistory.Execute(new DelegateEditOperation(
            doAction: () => item.Parent.MoveUp(item),
            undoAction: () => item.Parent.MoveDown(item)));
    }

    public bool CanMoveDown(IIfcMappingProfileMovableTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);

        if(item.Parent.CanMoveDown(item) is false) {
            return false;
        }
        
        // Instance filters get an extra limit: they may not move into the parent's final child
        // slot, checked by IsLastItemBeforeInstanceTranslationRule.
        if(item is IIfcMappingProfileInstanceFilterTreeItem && IsLastItemBeforeInstanceTranslationRule(item)) {
            return false;
        }
        
        return true;
    }
    
    public void MoveDown(IIfcMappingProfileMovableTreeItem item) {
        Guard.ThrowIf.Argument.IsNull(item);
        
        if(CanMoveDown(item) is false) {
            return;
        }

        // Mirrors MoveUp: the undo moves the item back up one slot.
        _editHistory.Execute(new DelegateEditOperation(
            doAction: () => item.Parent.MoveDown(item),
            undoAction: () => item.Parent.MoveUp(item)));
    }

    /// <summary>
    /// Returns true only when item is a TFilter and TryGetParent succeeds. On a type mismatch both
    /// outs are default or null. On a type match without a parent, the typed out is still set while
    /// parent comes from TryGetParent. MaybeNullWhen(false) lets callers use both outs without null
    /// checks after a true result.
    /// </summary>
    private bool HasParentAndIsTypeOf<TFilter>(
        IIfcMappingProfileTreeItem item,
        [MaybeNullWhen(false)] out TFilter instanceFilterTreeItem,
        [MaybeNullWhen(false)] out ITemplateConfigurationTreeViewItem parent) where TFilter : IIfcMappingProfileTreeItem {
        
        if(item is TFilter typedItem) {
            instanceFilterTreeItem = typedItem;
        }
        else {
            instanceFilterTreeItem = default;
            parent = null;
            return false;
        }

        return instanceFilterTreeItem.TryGetParent(out parent);
    }

    private bool IsLastItemBeforeInstanceTranslationRule(IIfcMappingProfileMovableTreeItem item) {
        // A parent with two or fewer children blocks every downward move of an instance filter,
        // whatever its position: with children [F, R], F cannot move down.
        if(item.Parent.Children.Count is <= 2) {
            return true;
        }

        var parentItems = item.Parent.Children;

        // ^2 is the second-to-last child: with five children that is index 3, so only the filter
        // there is blocked, because moving down would take it to the final slot.
        var lastItem = parentItems[^2];

        return lastItem == item;
    }
}
