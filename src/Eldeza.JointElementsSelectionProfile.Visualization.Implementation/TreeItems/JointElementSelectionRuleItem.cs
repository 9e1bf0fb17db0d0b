/*
 * Represents one selection rule as an editable tree node: a master product picked from the
 * parent's available joint elements, plus optional width and height ranges. Each setter stores the
 * value, rebuilds the caption through UpdateName and raises change notifications.
 * CheckChangedPropertyForErrors forwards changes of the three rule properties to the parent, which
 * recounts rule usage and then calls CheckForOwnErrors on every sibling. GetSimplifiedRule turns
 * the current state back into the same data shape the constructor takes.
 */
using System;
using Eldeza.CommonValueObjects;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.Editors;
using Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.JointElementsSelectionProfile.Resources;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.List.Extensions;
using Prisarix.Common.Guard;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;

internal sealed class JointElementSelectionRuleItem
    : TemplateConfigurationTreeViewItemBase<JointElementSelectionRuleItem>
    , ITemplateConfigurationTreeViewMovableItem
    , IJointElementSelectionRuleItem
{
    private readonly Func<ProductId, string> _productSeriesProvider;
    private readonly IConcurrentTreeItemValidator _validator;
    private JointElementProductSuggestion _masterJointElementProduct;
    private OptionalLengthRange _width;
    private OptionalLengthRange _height;

    public JointElementSelectionRuleItem(
        SpecificJointElementSelectionProfileTreeItem parent,
        JointElementSelectionRuleSimplifiedForEditor rule,
        Func<ProductId, string> productSeriesProvider,
        IConcurrentTreeItemValidator validator)
        : base(string.Empty, parent)
    {
        ThrowIf.Argument.IsNull(parent);
        ThrowIf.Argument.IsNull(rule);
        ThrowIf.Argument.IsNull(productSeriesProvider);
        ThrowIf.Argument.IsNull(validator);

        Parent = parent;
        RuleId = rule.RuleId;

        // An id missing from the parent's available elements still produces a suggestion, so
        // MasterComponent is non-null from construction on.
        _masterJointElementProduct = GetJointElementProductInfo(
            rule.MasterProductId,
            parent.AvailableJointElements);

        _width = new OptionalLengthRange(rule.MinWidth, rule.MaxWidth);
        _height = new OptionalLengthRange(rule.MinHeight, rule.MaxHeight);
        _productSeriesProvider = productSeriesProvider;
        _validator = validator;

        // Runs last because the caption reads DisplayedSeries, which needs _productSeriesProvider,
        // and both ranges. The base constructor was only given an empty name.
        UpdateName();
    }

    public SpecificJointElementSelectionProfileTreeItem Parent { get; }

    /// <summary>
    /// The explicit implementation exposes the same parent, typed as the general tree item
    /// interface.
    /// </summary>
    ITemplateConfigurationTreeViewItem ITemplateConfigurationTreeViewMovableItem.Parent => Parent;

    public JointElementSelectionRuleId? RuleId { get; }

    public ProductId MasterProductId => _masterJointElementProduct.ProductId;

    public RangeValues AvailableJointElementsRangeValues => Parent.AvailableJointElementsRangeValues;

    [NameFromResourceInPropertyPage(nameof(Strings.MasterProduct), typeof(Strings))]
    [CategoryFromResourceInPropertyPage(nameof(Resources.Strings.JointElement), typeof(Resources.Strings))]
    [RangeValuesFromItemPropertyInPropertyPage(nameof(AvailableJointElementsRangeValues))]
    public JointElementProductSuggestion MasterComponent
    {
        get => _masterJointElementProduct;
        set
        {
            ThrowIf.Argument.IsNull(value);

            @_masterJointElementProduct = value;
            UpdateName();
            OnPropertyChanged(nameof(MasterComponent));
            // DisplayedSeries depends on the master product, so its change is announced as well.
            // Series itself raises no notification.
            OnPropertyChanged(nameof(DisplayedSeries));
        }
    }

    /// <summary>
    /// Recomputed on every read through the provider rather than cached. A null result makes
    /// DisplayedSeries fall back to the missing-series text.
    /// </summary>
    public string? Series => _productSeriesProvider.Invoke(@_masterJointElementProduct.ProductId);

    [NameFromResourceInPropertyPage(nameof(Resources.Strings.JointElementsSeries), typeof(Resources.Strings))]
    [CategoryFromResourceInPropertyPage(nameof(Resources.Strings.JointElement), typeof(Resources.Strings))]
    [ReadOnlyInPropertyPage]
    public string DisplayedSeries => Series ?? Resources.Strings.SeriesIsMissing;

    [NameFromResourceInPropertyPage(nameof(Resources.Strings.Height), typeof(Resources.Strings))]
    [CategoryFromResourceInPropertyPage(
        nameof(Resources.Strings.JointElementUsageRestrictions),
        typeof(Resources.Strings))]
    [WatermarkFromResourceInPropertyPage(nameof(Resources.Strings.Undefined), typeof(Resources.Strings))]
    public OptionalLengthRange Height
    {
        get => _height;
        set
        {
            @_height = value;
            UpdateName();
            OnPropertyChanged(nameof(Height));
        }
    }

    [NameFromResourceInPropertyPage(nameof(Resources.Strings.Width), typeof(Resources.Strings))]
    [CategoryFromResourceInPropertyPage(
        nameof(Resources.Strings.JointElementUsageRestrictions),
        typeof(Resources.Strings))]
    [WatermarkFromResourceInPropertyPage(nameof(Resources.Strings.Undefined), typeof(Resources.Strings))]
    public OptionalLengthRange Width
    {
        get => _width;
        set
        {
            @_width = value;
            UpdateName();
            OnPropertyChanged(nameof(Width));
        }
    }

    /// <summary>
    /// RuleId is passed through unchanged and may be null. Each range is split into its from and to
    /// bounds in width-then-height order.
    /// </summary>
    public JointElementSelectionRuleSimplifiedForEditor GetSimplifiedRule() =>
        new(
            RuleId,
            @_masterJointElementProduct.ProductId,
            @_width.FromValue,
            @_width.ToValue,
            @_height.FromValue,
            @_height.ToValue);

    /// <summary>
    /// The validator receives the whole item and reports through an out parameter. OwnError is
    /// reset to null when no error is found.
    /// </summary>
    public override void CheckForOwnErrors() =>
        OwnError = _validator.DoesSelectionRuleHaveErrors(this, out var error) ? error : null;

    private JointElementProductSuggestion GetJointElementProductInfo(
        ProductId masterProductId,
        ConstantList<JointElementProductSuggestion> availableJointElements)
    {
        JointElementProductSuggestion? result =
            availableJointElements.FirstOrDefault(element => element.ProductId.Equals(masterProductId));

        // Fallback for an id missing from the available elements: an empty id gets an empty name,
        // while any other id gets the outdated-value text as its name.
        result ??= new JointElementProductSuggestion(
            masterProductId,
            masterProductId.IsEmpty() ? string.Empty : Resources.Strings.OutdatedValue);

        return result;
    }

    protected override void CheckChangedPropertyForErrors(string changedPropertyName)
    {
        ThrowIf.Argument.IsNull(changedPropertyName);

        // Only these three properties are forwarded. Other notifications, such as the caption
        // change made by UpdateName, return without a re-check.
        if (changedPropertyName is not nameof(MasterComponent)
            and not nameof(Width)
            and not nameof(Height))
        {
            return;
        }

        // The check goes through the parent because the parent recounts usage across all rules
        // before each one checks itself, so an edit here can change a sibling's error too.
        Parent.CheckRulesForErrors();
    }

    private void UpdateName()
    {
        // The caption combines the series text, or its missing-series fallback, with all four
        // optional bounds.
        Name = JointElementSelectionRuleCaptionFormatter.Format(
            DisplayedSeries,
            @_width.FromValue,
            @_width.ToValue,
            @_height.FromValue,
            @_height.ToValue);
    }
}
