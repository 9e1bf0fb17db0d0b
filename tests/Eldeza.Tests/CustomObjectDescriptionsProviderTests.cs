/*
 * Opens a project and builds one filter condition item that compares the field "Flow" with the
 * constant 1.5. It then checks the property grid description that the project's condition view
 * model shows for that item. The checks cover the rows' names, category, description, operator
 * range, type, value and visibility. Edits made through the rows must reach both the condition the
 * view model builds and the item itself. Switching the reference type to Formula then swaps which
 * row is visible.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CommonValueObjects;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ExpressionEditor;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.ViewModel;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.ValueObjectsComparison;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ExpressionEditor.Visualization: a filter condition on its property grid, as the project's descriptions provider describes it from the
/// annotations on the condition item's properties (Eldeza.PropertyPage.CustomDescription), with each edit on the grid written back to the condition.
/// </summary>
public sealed class CustomObjectDescriptionsProviderTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_filter_condition_is_described_by_its_annotated_properties_and_an_edit_on_the_page_is_written_to_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The Constant reference type with a double 1.5 is why the value row reports
        // typeof(double) and 1.5, and why it is the visible row while the formula row starts
        // hidden.
        var item = new PropertyFilterConditionItem(ExpressionConditionId.NewId(), ReferenceValueType.Constant, new TypedObject(1.5, typeof(double)),
            ComparisonOperator.Equal, new DataValueFieldId("Flow"), new Factory<IConcurrentValueObjectsComparatorsProvider>().Create(project),
            ReferenceValueFormulaOfTreeItem.Empty);
        var provider = new Factory<ICustomObjectDescriptionsProvider<PropertyFilterConditionItem>>().Create(project);
        // The condition's view model, as the conditions' view model makes it, puts the item's description in its grid.
        var condition = new Factory<PropertyFilterConditionItem, IPropertyFilterConditionViewModel>().Create(project, item);

        var description = condition.PropertyGridViewModel.ObjectDescription;
        // The rows are taken by position: operator, reference type, constant value, formula. The
        // last two share the display name ReferenceValue, so only their order tells them apart.
        var (operatorRow, typeRow, valueRow, formulaRow) = (description.PropertyDescriptions[0], description.PropertyDescriptions[1],
            description.PropertyDescriptions[2], description.PropertyDescriptions[3]);

        // Two calls for the same item return the same instance, so the provider keeps one
        // description per item.
        Assert.Same(provider.GetOrAddObjectDescription(item), provider.GetOrAddObjectDescription(item));
        Assert.Equal(new[] { Strings.ComparisonOperator, Strings.ReferenceValueType, Strings.ReferenceValue, Strings.ReferenceValue },
            description.PropertyDescriptions.Select(row => row.DisplayName));
        Assert.Equal((Strings.TableViewFilterByProperty, Strings.ComparisonOperatorDescription), (operatorRow.CategoryName, operatorRow.Description));
        Assert.Equal(item.SupportedComparisonOperators, operatorRow.RangeValidValues);
        Assert.Equal((typeof(double), (object?)1.5, true, false), (valueRow.GetPropertyType(), valueRow.GetValue(), valueRow.IsBrowsable, formulaRow.IsBrowsable));

        // The value is set while the type is still Constant; the condition read afterwards keeps
        // 2.5 as its constant value even though the type has changed to Formula.
        valueRow.SetValue(2.5);
        typeRow.SetValue(ReferenceValueType.Formula);

        Assert.Equal(new TypedObject(2.5, typeof(double)), ((EditorPropertyFilterCondition)condition.GetCondition()).ReferenceValue.ConstantValue);
        Assert.Equal(ReferenceValueType.Formula, item.ReferenceValueType);
        // The rows' visibility follows the item's flags on its change notification.
        Assert.Equal((false, true), (valueRow.IsBrowsable, formulaRow.IsBrowsable));
    }

    /// <summary>
    /// Removes the per-test temporary folder, but only if something created it.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
