/*
 * Undoable swap of one child node for another at the same position under a tree item. The base
 * class records where the old child sits when it is built; Do inserts the new child there and
 * removes the old one, and Undo does the reverse. The sealed subclasses bind the parent and child
 * types for each kind of node. Where the base child type is more general than the node being
 * swapped, their constructors accept only a narrower child type.
 */
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations
{
    /// <summary>
    /// Операция замены узла дерева
    /// </summary>
    internal abstract class ReplaceTreeItemOperation<TParent, TChild> : IEditOperation
        where TParent : FilteringTreeListBoxItem<TChild>
        where TChild : FilteringTreeViewItemNode
    {
        /// <summary>
        /// Both children are kept as objects: Undo restores the exact old object, and a later Do
        /// reinserts the exact new one.
        /// </summary>
        private readonly TParent _parentTreeItem;
        private readonly TChild _oldChildTreeItem;
        private readonly TChild _newChildTreeItem;
        private readonly int _childIndex;

        /// <summary>
        /// Конструктор
        /// </summary>
        protected ReplaceTreeItemOperation(TParent parentTreeItem, TChild oldChildTreeItem, TChild newChildTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(newChildTreeItem, nameof(newChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(oldChildTreeItem, nameof(oldChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));

            _parentTreeItem = parentTreeItem;
            _oldChildTreeItem = oldChildTreeItem;
            _newChildTreeItem = newChildTreeItem;
            // The index is found from the old child while it is still under the parent. Do and
            // Undo both reuse this one index.
            _childIndex = _parentTreeItem.FindChildIndexOrThrow(_oldChildTreeItem);
        }

        /// <summary>
        /// Выполнить операцию
        /// </summary>
        public void Do()
        {
            // Insert runs first, so the old child moves one place down; it is then removed by
            // reference, which leaves the new child at the recorded index. Example: the children
            // are [A, B, C], the old child B is at index 1 and the new child is N. Insert gives
            // [A, N, B, C] and remove gives [A, N, C].
            _parentTreeItem.Insert(_childIndex, _newChildTreeItem);
            _parentTreeItem.Remove(_oldChildTreeItem);
        }

        /// <summary>
        /// Отменить операцию
        /// </summary>
        public void Undo()
        {
            // Mirrors Do with the roles swapped. From [A, N, C], inserting B at index 1 gives [A,
            // B, N, C], and removing N gives [A, B, C], the order before Do.
            _parentTreeItem.Insert(_childIndex, _oldChildTreeItem);
            _parentTreeItem.Remove(_newChildTreeItem);
        }
    }

    /// <summary>
    /// Операция замены узла "правило перевода IFC-классов" в дереве
    /// </summary>
    internal sealed class ReplaceClassTranslationRuleTreeItemOperation : ReplaceTreeItemOperation<TreeItems.IfcMappingProfileVersionTreeItem, TreeItems.IfcMappingProfileClassTranslationRuleTreeItem>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ReplaceClassTranslationRuleTreeItemOperation(TreeItems.IfcMappingProfileVersionTreeItem parentTreeItem, TreeItems.IfcMappingProfileClassTranslationRuleTreeItem oldChildTreeItem, TreeItems.IfcMappingProfileClassTranslationRuleTreeItem newChildTreeItem) : base(parentTreeItem, oldChildTreeItem, newChildTreeItem)
        {
            // Class translation rules are swapped directly under the version item, the top level
            // handled by these operations.
            Guard.ThrowIf.Argument.IsNull(newChildTreeItem, nameof(newChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(oldChildTreeItem, nameof(oldChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));
        }
    }

    /// <summary>
    /// Операция замены узла "фильтр по типу" в дереве
    /// </summary>
    internal sealed class ReplaceFamilyFilterTreeItemOperation : ReplaceTreeItemOperation<TreeItems.IfcMappingProfileInstanceFilterTreeItem, TemplateConfigurationFamilyFilterItem>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ReplaceFamilyFilterTreeItemOperation(TreeItems.IfcMappingProfileInstanceFilterTreeItem parentTreeItem, TreeItems.IfcMappingProfileFamilyFilterTreeItem oldChildTreeItem, TreeItems.IfcMappingProfileFamilyFilterTreeItem newChildTreeItem) : base(parentTreeItem, oldChildTreeItem, newChildTreeItem)
        {
            // Old and new are typed as IfcMappingProfileFamilyFilterTreeItem, while the base works
            // with TemplateConfigurationFamilyFilterItem. Only the profile's own family filter
            // items can therefore be swapped through this operation.
            Guard.ThrowIf.Argument.IsNull(newChildTreeItem, nameof(newChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(oldChildTreeItem, nameof(oldChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));
        }
    }

    /// <summary>
    /// Операция замены узла "правило перевода типа IFC-системы" в дереве
    /// </summary>
    internal sealed class ReplaceFamilyTranslationRuleTreeItemOperation : ReplaceTreeItemOperation<TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem, TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ReplaceFamilyTranslationRuleTreeItemOperation(TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem parentTreeItem, TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem oldChildTreeItem, TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem newChildTreeItem) : base(parentTreeItem, oldChildTreeItem, newChildTreeItem)
        {
            // Family translation rules are swapped under an instance translation rule item.
            Guard.ThrowIf.Argument.IsNull(newChildTreeItem, nameof(newChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(oldChildTreeItem, nameof(oldChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));
        }
    }

    /// <summary>
    /// Операция замены узла "фильтр экземпляров" в дереве
    /// </summary>
    internal sealed class ReplaceInstanceFilterTreeItemOperation : ReplaceTreeItemOperation<TreeItems.IfcMappingProfileClassTranslationRuleTreeItem, FilteringTreeViewItemNode>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ReplaceInstanceFilterTreeItemOperation(TreeItems.IfcMappingProfileClassTranslationRuleTreeItem parentTreeItem, TreeItems.IfcMappingProfileInstanceFilterTreeItem oldChildTreeItem, TreeItems.IfcMappingProfileInstanceFilterTreeItem newChildTreeItem) : base(parentTreeItem, oldChildTreeItem, newChildTreeItem)
        {
            // The class translation rule item's children are typed as the general
            // FilteringTreeViewItemNode. This operation and
            // ReplaceInstanceTranslationRuleTreeItemOperation both work under that parent: one
            // swaps instance filters and the other swaps instance translation rules.
            Guard.ThrowIf.Argument.IsNull(newChildTreeItem, nameof(newChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(oldChildTreeItem, nameof(oldChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));
        }
    }

    /// <summary>
    /// Операция замены "вложенного" узла "фильтр экземпляров" в дереве
    /// </summary>
    internal sealed class ReplaceNestedInstanceFilterTreeItemOperation : ReplaceTreeItemOperation<TreeItems.IfcMappingProfilePropertyFilterTreeItem, FilteringTreeViewItemNode>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ReplaceNestedInstanceFilterTreeItemOperation(TreeItems.IfcMappingProfilePropertyFilterTreeItem parentTreeItem, TreeItems.IfcMappingProfileInstanceFilterTreeItem oldChildTreeItem, TreeItems.IfcMappingProfileInstanceFilterTreeItem newChildTreeItem) : base(parentTreeItem, oldChildTreeItem, newChildTreeItem)
        {
            // Same pattern one level lower: the property filter item holds general nodes, and this
            // constructor accepts only instance filter items for the swap.
            Guard.ThrowIf.Argument.IsNull(newChildTreeItem, nameof(newChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(oldChildTreeItem, nameof(oldChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));
        }
    }

    /// <summary>
    /// Операция замены узла "правило перевода типизированных экземпляров" в дереве
    /// </summary>
    internal sealed class ReplaceInstanceTranslationRuleTreeItemOperation : ReplaceTreeItemOperation<TreeItems.IfcMappingProfileClassTranslationRuleTreeItem, FilteringTreeViewItemNode>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ReplaceInstanceTranslationRuleTreeItemOperation(TreeItems.IfcMappingProfileClassTranslationRuleTreeItem parentTreeItem, TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem oldChildTreeItem, TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem newChildTreeItem) : base(parentTreeItem, oldChildTreeItem, newChildTreeItem)
        {
            // Old and new must both be instance translation rule items. Swapping one for an
            // instance filter is not possible through this constructor, even though the parent's
            // child type would allow it.
            Guard.ThrowIf.Argument.IsNull(newChildTreeItem, nameof(newChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(oldChildTreeItem, nameof(oldChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));
        }
    }

    /// <summary>
    /// Операция замены узла "фильтр параметров" в дереве
    /// </summary>
    internal sealed class ReplacePropertyFilterTreeItemOperation : ReplaceTreeItemOperation<TreeItems.IfcMappingProfileFamilyFilterTreeItem, TemplateConfigurationPropertyFilterItem>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ReplacePropertyFilterTreeItemOperation(TreeItems.IfcMappingProfileFamilyFilterTreeItem parentTreeItem, TreeItems.IfcMappingProfilePropertyFilterTreeItem oldChildTreeItem, TreeItems.IfcMappingProfilePropertyFilterTreeItem newChildTreeItem) : base(parentTreeItem, oldChildTreeItem, newChildTreeItem)
        {
            // The parent is the profile's family filter item, whose children are
            // TemplateConfigurationPropertyFilterItem. The constructor narrows old and new to
            // IfcMappingProfilePropertyFilterTreeItem.
            Guard.ThrowIf.Argument.IsNull(newChildTreeItem, nameof(newChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(oldChildTreeItem, nameof(oldChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));
        }
    }

    /// <summary>
    /// Операция замены узла "правило перевода параметров" в дереве
    /// </summary>
    internal sealed class ReplacePropertyTranslationRuleTreeItemOperation : ReplaceTreeItemOperation<TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem, TreeItems.IfcMappingProfilePropertyTranslationRuleTreeItem>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ReplacePropertyTranslationRuleTreeItemOperation(TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem parentTreeItem, TreeItems.IfcMappingProfilePropertyTranslationRuleTreeItem oldChildTreeItem, TreeItems.IfcMappingProfilePropertyTranslationRuleTreeItem newChildTreeItem) : base(parentTreeItem, oldChildTreeItem, newChildTreeItem)
        {
            // Property translation rules are swapped under a family translation rule item. Both
            // the parent and child types are the profile's own tree item types, with no general
            // type in between.
            Guard.ThrowIf.Argument.IsNull(newChildTreeItem, nameof(newChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(oldChildTreeItem, nameof(oldChildTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));
        }
    }
}
