using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Eldeza.CommonValueObjects;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors;
using Eldeza.ExpressionEditor;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ExpressionEditor.Visualization.ViewModel;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.FamilySelection;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ValueObjectsComparison;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using FamiliesExplorerInterfaces = Eldeza.FamiliesExplorer.Interfaces;

namespace Eldeza.Tests;

/// <summary>
/// A formula typed in the expression editor (Eldeza.ExpressionEditor.Visualization), checked, and written to a filter condition's formula row on its
/// property grid (Eldeza.ExpressionEditor.Visualization.Implementation), as Eldeza.CommonValueObjects.Editors's reference value formula editor writes what the formula window gives (the editor and
/// the window are WPF controls, which do not load here): the row's type is answered by the registered formula editor
/// resolver, the condition takes the formula, and the row shows it as the editor's text does.
/// </summary>
public sealed class FormulaEditorResolverTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_formula_checked_in_the_formula_editor_is_written_to_the_condition_s_formula_row_and_read_back()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (facade, property) = ExpressionEditorFormulaTests.StringProperty(project);
        var item = new PropertyFilterConditionItem(ExpressionConditionId.NewId(), ReferenceValueType.Formula, new TypedObject("Fan", typeof(string)),
            ComparisonOperator.Equal, new DataValueFieldId("Name"), new Factory<IConcurrentValueObjectsComparatorsProvider>().Create(project),
            ReferenceValueFormulaOfTreeItem.Empty);
        var condition = new Factory<PropertyFilterConditionItem, IPropertyFilterConditionViewModel>().Create(project, item);
        var formulaRow = condition.PropertyGridViewModel.ObjectDescription.PropertyDescriptions[3];
        var resolver = Assert.Single(new Factory<IReadOnlyList<IEditorResolver>>().Create(project), r => r.GetType().Name == "ReferenceValueFormulaEditorResolver");

        // The formula window's view model, as the provider makes it for the row's value, with a property inserted from
        // the family selection and the formula checked.
        var selection = new ExpressionEditorFormulaTests.Selection();
        await using var dialog = await project.CreateAsyncLifetime(ConstantList.Create<IRegistration>(new InstanceRegistration<IProjectLifetimeTag>(selection)));
        var viewModel = new Factory<ReferenceValueFormulaViewModelInitialData, IReferenceValueFormulaViewModel>()
            .Create(dialog, new ReferenceValueFormulaViewModelInitialData(item.ReferenceValueFormula.Formula, typeof(string), new FamilyAllowabilityFilter.Builder().MoveToFilter()));
        NamedNestedFamilyFieldIdentifier inserted = default;
        viewModel.PropertyAdded += (_, identifier) => inserted = identifier;
        selection.AddNestedProperty!(ConstantList.Create(new PropertyInHierarchyData(facade, property, FamilyLocationInHierarchy.Self)));
        viewModel.FormulaIsChanged();
        EventHandler save = (_, _) => viewModel.SaveFormula(ConstantList.Create<IReferenceValueFormulaSubstring>(new ReferenceValueFormulaTextSubstring("ToUpper("),
            ReferenceValueFormulaPropertySubstring.Create(inserted.Name, inserted.FamilyFieldIdentifier), new ReferenceValueFormulaTextSubstring(")")), false);
        viewModel.FormulaChanged += save;
        viewModel.CheckFormulaCommand.Execute(null);
        Assert.True(viewModel.IsFormulaValid);

        // What the editor writes to its property item when the window closes with the formula.
        formulaRow.SetValue(item.ReferenceValueFormula with { Formula = viewModel.CurrentFormula });

        var written = Assert.IsType<ReferenceValueFormulaOfTreeItem>(formulaRow.GetValue());
        var shown = string.Concat(new Factory<IConcurrentReferenceValueFormulaRepresentationConverter>().Create(project)
            .SplitToSubstrings(written.Formula, new Factory<FamiliesExplorerInterfaces.IConcurrentActualFamilyFacadesDataProvider>().Create(project).GetActualFamilyFacadesData())
            .Select(s => s.Text));
        Assert.True(resolver.IsSupport(formulaRow.GetPropertyType()));
        Assert.Equal("ToUpper({0})", written.Formula.Formula);
        Assert.Equal(viewModel.CurrentFormula, ((EditorPropertyFilterCondition)condition.GetCondition()).ReferenceValue.FormulaValue);
        Assert.Equal($"ToUpper(<{facade.Name}.{property.Name}>)", shown);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
