/*
 * Undoable removal of one child node from a tree item. The base class records the child's position
 * among the parent's children when it is built; Do removes the child, and Undo puts the same child
 * object back at that position. The sealed subclasses fix the parent and child types for each kind
 * of node: class translation rules under a version, instance filters under a class translation
 * rule or a property filter, family filters under an instance filter, and family translation rules
 * under an instance translation rule.
 */
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations
{
    /// <summary>
    /// Операция удаления дочернего элемента дерева
    /// </summary>
    internal abstract class RemoveTreeItemOperation<TParent, TChild> : IEditOperation
        where TParent : FilteringTreeListBoxItem<TChild>
        where TChild : FilteringTreeViewItemNode
    {
        /// <summary>
        /// Undo reinserts this same child object, not a new one.
        /// </summary>
        private readonly TParent _parentTreeItem;
        private readonly TChild _childTreeItem;
        private readonly int _childIndex;

        /// <summary>
        /// Конструктор
        /// </summary>
        protected RemoveTreeItemOperation(TParent parentTreeItem, TChild childTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(childTreeItem, nameof(childTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));

            _parentTreeItem = parentTreeItem;
            _childTreeItem = childTreeItem;
            // The position is read here, while the child is still under the parent, so that Undo
            // has an index to use after Do has taken the child out. Undo returns the child to its
            // old place only if the parent's other children are as they were at construction, for
            // example when later operations have already been undone.
            _childIndex = _parentTreeItem.FindChildIndexOrThrow(_childTreeItem);
        }

        /// <summary>
        /// Выполнить операцию
        /// </summary>
        public void Do()
        {
            // Removes by the child object itself, not by the stored index.
            _parentTreeItem.Remove(_childTreeItem);
        }

        /// <summary>
        /// Отменить операцию
        /// </summary>
        public void Undo()
        {
            // Example: the children are [A, B, C] and B is removed. The constructor records index
            // 1, Do leaves [A, C], and Undo inserts B at index 1 to give [A, B, C] again.
            _parentTreeItem.Insert(_childIndex, _childTreeItem);
        }
    }

    /// <summary>
    /// Операция удаления узла "правило перевода IFC-классов" из дерева
    /// </summary>
    internal sealed class RemoveClassTranslationRuleTreeItemOperation : RemoveTreeItemOperation<TreeItems.IfcMappingProfileVersionTreeItem, TreeItems.IfcMappingProfileClassTranslationRuleTreeItem>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public RemoveClassTranslationRuleTreeItemOperation(TreeItems.IfcMappingProfileVersionTreeItem parentTreeItem, TreeItems.IfcMappingProfileClassTranslationRuleTreeItem childTreeItem) : base(parentTreeItem, childTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(childTreeItem, nameof(childTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));
        }
    }

    /// <summary>
    /// Операция удаления узла "фильтр экземпляров" из дерева
    /// </summary>
    internal sealed class RemoveInstanceFilterTreeItemOperation : RemoveTreeItemOperation<TreeItems.IfcMappingProfileClassTranslationRuleTreeItem, FilteringTreeViewItemNode>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public RemoveInstanceFilterTreeItemOperation(TreeItems.IfcMappingProfileClassTranslationRuleTreeItem parentTreeItem, FilteringTreeViewItemNode childTreeItem) : base(parentTreeItem, childTreeItem)
        {
            // The child type is the general FilteringTreeViewItemNode, so any node held by the
            // class translation rule item can be passed here, not only an instance filter.
            Guard.ThrowIf.Argument.IsNull(childTreeItem, nameof(childTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));
        }
    }

    /// <summary>
    /// Операция удаления "вложенного" узла "фильтр экземпляров" из дерева
    /// </summary>
    internal sealed class RemoveNestedInstanceFilterTreeItemOperation : RemoveTreeItemOperation<TreeItems.IfcMappingProfilePropertyFilterTreeItem, FilteringTreeViewItemNode>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public RemoveNestedInstanceFilterTreeItemOperation(TreeItems.IfcMappingProfilePropertyFilterTreeItem parentTreeItem, FilteringTreeViewItemNode childTreeItem) : base(parentTreeItem, childTreeItem)
        {
            // As with the non-nested operation, the child is typed as a general node, here under a
            // property filter item.
            Guard.ThrowIf.Argument.IsNull(childTreeItem, nameof(childTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));
        }
    }

    /// <summary>
    /// Операция удаления узла "фильтр по типу" из дерева
    /// </summary>
    internal sealed class RemoveFamilyFilterTreeItemOperation : RemoveTreeItemOperation<TreeItems.IfcMappingProfileInstanceFilterTreeItem, TemplateConfigurationFamilyFilterItem>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public RemoveFamilyFilterTreeItemOperation(TreeItems.IfcMappingProfileInstanceFilterTreeItem parentTreeItem, TemplateConfigurationFamilyFilterItem childTreeItem) : base(parentTreeItem, childTreeItem)
        {
            // The child type is TemplateConfigurationFamilyFilterItem, which matches the children
            // that the instance filter item holds.
            Guard.ThrowIf.Argument.IsNull(childTreeItem, nameof(childTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));
        }
    }

    /// <summary>
    /// Операция удаления узла "правило перевода типа IFC-системы" из дерева
    /// </summary>
    internal sealed class RemoveFamilyTranslationRuleTreeItemOperation : RemoveTreeItemOperation<TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem, TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public RemoveFamilyTranslationRuleTreeItemOperation(TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem parentTreeItem, TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem childTreeItem) : base(parentTreeItem, childTreeItem)
        {
            // Family translation rules are removed from under an instance translation rule item.
            Guard.ThrowIf.Argument.IsNull(childTreeItem, nameof(childTreeItem));
            Guard.ThrowIf.Argument.IsNull(parentTreeItem, nameof(parentTreeItem));
        }
    }
}
