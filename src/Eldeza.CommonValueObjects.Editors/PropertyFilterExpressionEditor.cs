/*
 * Property-grid type editor that shows a filter expression in the text block with button owned by
 * a PropertyFilterExpressionControl. It binds the control's ExpressionProperty two-way to
 * PropertyItem.Value, so the control both renders the current record and writes back the one the
 * provider returns. Tooltips use the same expression converter that the control uses for its text.
 */
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;

namespace Eldeza.CommonValueObjects.Editors;

internal sealed class PropertyFilterExpressionEditor<TFilterExpression> : TypeEditor<global::Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation.TextBlockWithButton>
        where TFilterExpression : IFilterExpression
{
    /// <summary>
    /// One control per editor instance; CreateEditor returns that control's text block on every
    /// call.
    /// </summary>
    private readonly PropertyFilterExpressionControl<TFilterExpression> _control;
    private readonly IPropertyFilterExpressionConverter _expressionConverter;

    public PropertyFilterExpressionEditor(IPropertyFilterExpressionProvider<TFilterExpression> filterProvider, IPropertyFilterExpressionConverter expressionConverter)
    {
        Guard.ThrowIf.Argument.IsNull(filterProvider);
        Guard.ThrowIf.Argument.IsNull(expressionConverter);
        _expressionConverter = expressionConverter;
        _control = new(filterProvider, expressionConverter);
    }

    protected override global::Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation.TextBlockWithButton CreateEditor() => _control.TextBlockWithButton;

    protected override void ResolveValueBinding(PropertyItem propertyItem, global::System.Type propertyType, PropertyGridEditorResolver propertyGridEditorResolver)
    {
        Guard.ThrowIf.Argument.IsNull(propertyItem);

        // The PropertyItem itself is the source, so records the control stores are written
        // straight to PropertyItem.Value.
        var binding = new global::System.Windows.Data.Binding($"{nameof(PropertyItem.Value)}")
        {
            Source = propertyItem,
            UpdateSourceTrigger = global::System.Windows.Data.UpdateSourceTrigger.Default,
            Mode = global::System.Windows.Data.BindingMode.TwoWay,
        };

        _ = global::System.Windows.Data.BindingOperations.SetBinding(
            _control,
            PropertyFilterExpressionControl<TFilterExpression>.ExpressionProperty,
            binding);
    }

    protected override void SetControlProperties(PropertyItem propertyItem)
    {
        Guard.ThrowIf.Argument.IsNull(propertyItem);
        // Only the watermark is configured here. The guard fails if WatermarkProperty has not been
        // initialized.
        Guard.ThrowIf.Variable.IsNull(InputBase.WatermarkProperty, nameof(InputBase.WatermarkProperty));
        SetEditorWatermarkBinding(
            InputBase.WatermarkProperty,
            propertyItem);
    }

    protected override global::System.Windows.Data.IValueConverter CreateTooltipConverter()
    {
        // The same converter instance the control uses to render its text.
        return _expressionConverter;
    }

    /// <summary>
    /// Empty: the value reaches the display only through the binding set in ResolveValueBinding.
    /// </summary>
    protected override void SetValueDependencyProperty()
    {
    }
}
