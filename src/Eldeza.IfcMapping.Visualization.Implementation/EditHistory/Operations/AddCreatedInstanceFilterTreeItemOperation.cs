/*
 * Adds a created instance filter under a class translation rule item so that it lands just before
 * the item's last child. That last child must be an instance translation rule item, and it stays
 * last. Do first checks that invariant and then inserts the filter. Undo removes the filter by
 * reference.
 */
using System.Linq;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations;

internal sealed class AddCreatedInstanceFilterTreeItemOperation : IEditOperation
{
    private readonly IfcMappingProfileClassTranslationRuleTreeItem _parentTreeItem;
    private readonly IfcMappingProfileInstanceFilterTreeItem _childTreeItem;

    public AddCreatedInstanceFilterTreeItemOperation(
        IfcMappingProfileClassTranslationRuleTreeItem parentTreeItem,
        IfcMappingProfileInstanceFilterTreeItem childTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(childTreeItem);
        Guard.ThrowIf.Argument.IsNull(parentTreeItem);

        _parentTreeItem = parentTreeItem;
        _childTreeItem = childTreeItem;
    }

    public void Do()
    {
        EnsureInstanceTranslationRuleExistsAndPlacedAtTheEnd();

        // Inserting at Count - 1 puts the filter ahead of the last item. For example, children [A,
        // B, R] (Count 3) become [A, B, F, R].
        _parentTreeItem.Insert(_parentTreeItem.Items.Count - 1, _childTreeItem);
    }

    public void Undo()
    {
        // Removes by reference, so Undo still works if earlier siblings have moved the filter's
        // index.
        _parentTreeItem.Remove(_childTreeItem);
    }

    /// <summary>
    /// The emptiness check comes first because Last() throws on an empty sequence, and Count - 1
    /// would be -1.
    /// </summary>
    private void EnsureInstanceTranslationRuleExistsAndPlacedAtTheEnd()
    {
        Guard.ThrowIf.Invariant.Failed(
            _parentTreeItem.Items.Any(),
            $"{typeof(IfcMappingProfileClassTranslationRuleTreeItem)} does not contain {typeof(IfcMappingProfileInstanceTranslationRuleTreeItem)}");

        Guard.ThrowIf.Invariant.Failed(
            _parentTreeItem.Items.Last() is IfcMappingProfileInstanceTranslationRuleTreeItem,
            $"The last tree item of {typeof(IfcMappingProfileClassTranslationRuleTreeItem)} is not a {typeof(IfcMappingProfileInstanceTranslationRuleTreeItem)}");
    }
}
