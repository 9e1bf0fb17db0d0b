/*
 * Groups the selection rules for one joint element type under the profile root and detects rules
 * that duplicate a sibling. Available products are fetched once from the root's catalog and
 * exposed both as a list and as range values for the rule editors. A private counter maps each
 * rule's product and bounds to the number of rules sharing them. It is recounted when the child
 * count changes and before every rule re-checks itself, and IsRuleUsedBySibling reads it.
 */
using Eldeza.CommonValueObjects;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.Editors;
using Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;

internal sealed class SpecificJointElementSelectionProfileTreeItem
    : TemplateConfigurationTreeViewItemBase<JointElementSelectionRuleItem>
    , ISpecificJointElementSelectionProfileTreeItem
{
    /// <summary>
    /// Reflects Items only as of the last recount, so answers can lag until CheckRulesForErrors
    /// runs or the child count changes.
    /// </summary>
    private readonly RuleUsageCounter _ruleUsageCounter = new();

    public SpecificJointElementSelectionProfileTreeItem(
        string name,
        SelectionProfileJointElementType elementType,
        JointElementMatcherId? matcherId,
        JointElementsSelectionProfileRootTreeItem parent)
        : base(name, parent)
    {
        ThrowIf.Argument.IsStructNotInitialized(elementType);
        ThrowIf.Argument.IsNull(parent);
        ThrowIf.Argument.IsNull(name);

        ElementType = elementType;
        MatcherId = matcherId;
        // Fetched once here, so later catalog changes do not reach this node.
        AvailableJointElements = parent.ProductsCatalog.GetAvailableProducts(elementType);

        AvailableJointElementsRangeValues = new RangeValues(
            AvailableJointElements.AsReadOnly(),
            false);
    }

    public ConstantList<JointElementProductSuggestion> AvailableJointElements { get; }

    public RangeValues AvailableJointElementsRangeValues { get; }

    public SelectionProfileJointElementType ElementType { get; }

    public JointElementMatcherId? MatcherId { get; }

    public bool IsRuleUsedBySibling(JointElementSelectionRuleItem ruleItem)
    {
        ThrowIf.Argument.IsNull(ruleItem);

        return _ruleUsageCounter.IsUsedBySibling(ruleItem);
    }

    public void CheckRulesForErrors()
    {
        // The recount comes first so each rule's CheckForOwnErrors sees counts that include the
        // latest edits.
        UpdateRuleUsageCounter();

        foreach (var ruleItem in Items.ToReadOnly())
        {
            ruleItem.CheckForOwnErrors();
        }
    }

    protected override void CheckChangedPropertyForErrors(string changedPropertyName)
    {
        ThrowIf.Argument.IsNull(changedPropertyName);

        // Only a change in the child count triggers a recount here. Edits inside a rule reach the
        // counter through CheckRulesForErrors.
        if (changedPropertyName is nameof(Eldeza.Windows.Input.TreeViewItem.ITreeListBoxItem.Count))
        {
            UpdateRuleUsageCounter();
        }
    }

    private void UpdateRuleUsageCounter() => _ruleUsageCounter.Update(Items);

    private sealed class RuleUsageCounter
    {
        private readonly Dictionary<RuleKey, int> _usageCounts = new();

        public bool IsUsedBySibling(JointElementSelectionRuleItem ruleItem)
        {
            ThrowIf.Argument.IsNull(ruleItem);

            // A count above one means another rule has the same key. For example, two rules with
            // the same product and identical bounds both count 2, so each is used by a sibling. A
            // key that is absent counts 0.
            return _usageCounts.GetValueOrDefault(RuleKey.CreateFromRuleItem(ruleItem)) > 1;
        }

        public void Update(IReadOnlyList<JointElementSelectionRuleItem> ruleItems)
        {
            ThrowIf.Argument.IsNull(ruleItems);

            // Cleared and fully rebuilt on each call, so removed or edited rules leave no stale
            // counts.
            _usageCounts.Clear();

            foreach (var ruleItem in ruleItems.ToReadOnly())
            {
                var ruleKey = RuleKey.CreateFromRuleItem(ruleItem);
                _usageCounts[ruleKey] = _usageCounts.GetValueOrDefault(ruleKey) + 1;
            }
        }
    }

    /// <summary>
    /// Record struct equality compares all five fields, so rules are grouped by master product and
    /// all four optional bounds. RuleId is not part of the key, so rules with different ids can
    /// still count as duplicates.
    /// </summary>
    private readonly record struct RuleKey(
        ProductId MasterProductId,
        OptionalLength MinWidth,
        OptionalLength MaxWidth,
        OptionalLength MinHeight,
        OptionalLength MaxHeight)
    {
        public static RuleKey CreateFromRuleItem(JointElementSelectionRuleItem ruleItem)
        {
            ThrowIf.Argument.IsNull(ruleItem);

            return new RuleKey(
                ruleItem.MasterProductId,
                ruleItem.Width.FromValue,
                ruleItem.Width.ToValue,
                ruleItem.Height.FromValue,
                ruleItem.Height.ToValue);
        }
    }
}
