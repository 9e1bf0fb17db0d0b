/*
 * Hosts a text block with a button that shows and edits one filter expression. The whole
 * PropertyFilterData record lives in a two-way dependency property, and each change rewrites the
 * text through the expression converter. Clicking the button asks the filter provider for a new
 * expression. A non-null answer is stored as a copy of the record, which refreshes the text and,
 * through the two-way binding, updates the bound source.
 */
using Prisarix.Common.Logging;
using System.Windows;
using System.Windows.Controls;
using Eldeza.Windows.Input;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.CommonValueObjects.Editors;

internal sealed class PropertyFilterExpressionControl<TFilterExpression> : Control
       where TFilterExpression : IFilterExpression
{
    /// <summary>
    /// Registered under the name PropertyFilterData to match the CLR wrapper below. The default
    /// record has an empty expression, an empty tree item and null property data, so the button's
    /// invariant fails until a bound value supplies property data.
    /// </summary>
    public static readonly DependencyProperty ExpressionProperty = DependencyProperty.Register(
    nameof(PropertyFilterData),
    typeof(PropertyFilterData<TFilterExpression>),
    typeof(PropertyFilterExpressionControl<TFilterExpression>),
    new FrameworkPropertyMetadata(
        new PropertyFilterData<TFilterExpression>(Core.Container.EmptyRegistry<TFilterExpression>.Empty, new EmptyTemplateConfigurationTreePropertyFilterItem(), null),
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
        OnExpressionChanged));

    private readonly IPropertyFilterExpressionProvider<TFilterExpression> _filterProvider;
    private readonly IPropertyFilterExpressionConverter _expressionConverter;

    public PropertyFilterExpressionControl(IPropertyFilterExpressionProvider<TFilterExpression> filterProvider, IPropertyFilterExpressionConverter expressionConverter)
    {
        Guard.ThrowIf.Argument.IsNull(expressionConverter);
        Guard.ThrowIf.Argument.IsNull(filterProvider);

        _filterProvider = filterProvider;
        _expressionConverter = expressionConverter;
        // The command can always execute. Its parameter reaches ButtonClick and is used as the
        // owner window when it is a Window.
        TextBlockWithButton = new()
        {
            ButtonClickCommand = new AsyncRelayCommand(_ => true, ButtonClick),
        };
    }

    public PropertyGridTextBlockWithButtonEditor TextBlockWithButton { get; }

    public PropertyFilterData<TFilterExpression> PropertyFilterData
    {
        // A value that is not a PropertyFilterData of this expression type surfaces as an
        // exception rather than as null.
        get => GetValue(ExpressionProperty) as PropertyFilterData<TFilterExpression> ?? throw new NullReferenceException("PropertyFilterData is null");
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            SetValue(ExpressionProperty, value);
        }
    }

    private static void OnExpressionChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
        if (o is PropertyFilterExpressionControl<TFilterExpression> control)
        {
            control.OnExpressionChanged((PropertyFilterData<TFilterExpression>)e.NewValue);
        }
    }

    private void OnExpressionChanged(PropertyFilterData<TFilterExpression> newValue)
    {
        // A null record clears the text instead of calling the converter.
        TextBlockWithButton.Text = (newValue != null) ?
             (string)_expressionConverter.Convert(newValue.Expression, typeof(string), null, global::System.Globalization.CultureInfo.CurrentCulture) :
            global::System.String.Empty;
    }

    private async Task ButtonClick(object? o)
    {
        Guard.ThrowIf.Invariant.Failed(!(this.PropertyFilterData.PropertyData is null), "PropertyFilterData.PropertyData was not initialized");
        var filter = await _filterProvider.TryProvide(o as Window, this.PropertyFilterData.PropertyData, this.PropertyFilterData.Expression, this.PropertyFilterData.TreeItem)
            .ConfigureAwait(true);
        // Null means the provider produced no filter, and the current record stays unchanged.
        if (filter is not null)
        {
            this.PropertyFilterData = this.PropertyFilterData with { Expression = filter };
        }
    }
}
