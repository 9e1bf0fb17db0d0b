/*
 * Tests the reference value formula editor's view model as the project's factory builds it.
 * StringProperty fills the facades holder from the project's model before any view model is made,
 * and a Selection registered in a dialog lifetime captures the insert callback the view model
 * hands to its family selection factory. Calling that callback plays the part of a user picking a
 * property, and Check then saves the typed pieces and runs the check command. The second test
 * takes one int-typed view model through each kind of refusal before a valid formula.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors;
using Eldeza.ExpressionEditor.Visualization.Resources;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ExpressionEditor.Visualization.ViewModel;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.FamilySelection;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ExpressionEditor.Visualization: the reference value formula editor's view model as the project's factory makes it, over the facades the project
/// gathers from its model (as the template editors hand them to the holder before they open). Eldeza.FamiliesExplorer's family selection
/// view model is another version, out of the build: the dialog's lifetime gives a selection that hands the view model's
/// own insert callbacks back to the test.
/// </summary>
public sealed class ExpressionEditorFormulaTests : IDisposable
{
    /// <summary>
    /// A folder for each test; Dispose deletes it once the started application has created it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_property_inserted_into_the_formula_editor_makes_a_formula_that_checks_against_the_edited_type()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (facade, property) = StringProperty(project);
        var selection = new Selection();
        // The Selection is registered in the dialog lifetime as the family selection factory, so a
        // view model created from this lifetime gets it in place of a real selection view model.
        await using var dialog = await project.CreateAsyncLifetime(ConstantList.Create<IRegistration>(new InstanceRegistration<IProjectLifetimeTag>(selection)));
        var viewModel = new Factory<ReferenceValueFormulaViewModelInitialData, IReferenceValueFormulaViewModel>()
            .Create(dialog, new ReferenceValueFormulaViewModelInitialData(ReferenceValueFormula.Empty, typeof(string), new FamilyAllowabilityFilter.Builder().MoveToFilter()));
        NamedNestedFamilyFieldIdentifier inserted = default;
        // The view model raises PropertyAdded when a property is inserted; the handler keeps the
        // last identifier.
        viewModel.PropertyAdded += (_, identifier) => inserted = identifier;

        // Calls the callback the view model passed to Selection.Create; it is null unless the view
        // model called the factory, which the ! presumes.
        selection.AddNestedProperty!(ConstantList.Create(new PropertyInHierarchyData(facade, property, FamilyLocationInHierarchy.Self)));
        // Builds the piece the editor shows for the inserted property, from its display name and
        // field identifier.
        var typed = ReferenceValueFormulaPropertySubstring.Create(inserted.Name, inserted.FamilyFieldIdentifier);

        // The display name joins the facade and property names in angle brackets.
        Assert.Equal($"<{facade.Name}.{property.Name}>", inserted.Name);
        Assert.True(Check(viewModel, new ReferenceValueFormulaTextSubstring("ToUpper("), typed, new ReferenceValueFormulaTextSubstring(")")));
        // The saved formula keeps the text pieces and puts the placeholder {0} in place of the
        // property piece, {0} being its index in PropertyIdentifiers.
        Assert.Equal("ToUpper({0})", viewModel.CurrentFormula.Formula);
        Assert.Equal(new[] { inserted.FamilyFieldIdentifier }, viewModel.CurrentFormula.PropertyIdentifiers.AsEnumerable());
        // The substrings come back in typed order, with the property shown by its display name.
        Assert.Equal(new[] { "ToUpper(", inserted.Name, ")" }, viewModel.FormulaSubstrings.Select(s => s.Text));
    }

    [Fact]
    public async Task A_formula_is_refused_when_blank_when_a_piece_is_unavailable_and_when_its_result_does_not_fit_the_type()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (facade, property) = StringProperty(project);
        await using var dialog = await project.CreateAsyncLifetime(ConstantList.Create<IRegistration>(new InstanceRegistration<IProjectLifetimeTag>(new Selection())));
        var factory = new Factory<ReferenceValueFormulaViewModelInitialData, IReferenceValueFormulaViewModel>();
        // Target type int, so a string result does not fit.
        var forInt = factory.Create(dialog, new ReferenceValueFormulaViewModelInitialData(ReferenceValueFormula.Empty, typeof(int), new FamilyAllowabilityFilter.Builder().MoveToFilter()));
        // A field id for the string property at the family itself, built directly rather than
        // through the selection.
        var id = new NestedFamilyFieldIdInHierarchy(new FamilyFieldIdInHierarchy(facade.FacadeId, property.Id, FamilyLocationInHierarchy.Self));

        // Whitespace alone counts as an empty formula.
        Assert.False(Check(forInt, new ReferenceValueFormulaTextSubstring("  ")));
        Assert.Equal(Strings.FormulaIsEmpty, ((System.ComponentModel.IDataErrorInfo)forInt).Error);
        // A property piece created with an error makes the formula contain unavailable elements.
        Assert.False(Check(forInt, ReferenceValueFormulaPropertySubstring.CreateWithError(id)));
        Assert.Equal(Strings.FormulaContainsUnavailableElements, ((System.ComponentModel.IDataErrorInfo)forInt).Error);
        // ToUpper on the string property gives a string, which does not compile for int; the
        // message carries the int type's localized name.
        Assert.False(Check(forInt, new ReferenceValueFormulaTextSubstring("ToUpper("), ReferenceValueFormulaPropertySubstring.Create("<p>", id), new ReferenceValueFormulaTextSubstring(")")));
        Assert.Equal(Strings.FormulaIsNotCompiled(new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(int)).LocalizedName),
            ((System.ComponentModel.IDataErrorInfo)forInt).Error);
        // After three refusals the same view model accepts an int-valued formula, so an earlier
        // error does not stick.
        Assert.True(Check(forInt, new ReferenceValueFormulaTextSubstring("2 * 3")));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static bool Check(IReferenceValueFormulaViewModel viewModel, params IReferenceValueFormulaSubstring[] typed)
    {
        // As the window does: a text change marks the formula changed, the check asks it to save the typed pieces first.
        viewModel.FormulaIsChanged();
        // The cast to IEnumerable picks the ToConstantList extension for the params array.
        EventHandler save = (_, _) => viewModel.SaveFormula(((IEnumerable<IReferenceValueFormulaSubstring>)typed).ToConstantList(), false);
        viewModel.FormulaChanged += save;
        viewModel.CheckFormulaCommand.Execute(null);
        // Unsubscribing right after the command keeps a later Check from saving these pieces
        // again.
        viewModel.FormulaChanged -= save;
        return viewModel.IsFormulaValid;
    }

    /// <summary>
    /// A text property of the facades the project gathers from its model, set in the holder the formula editor reads, as
    /// the template editors do before they open.
    /// </summary>
    internal static (IFamilyFacadeData Facade, IPropertyData Property) StringProperty(IAsyncNestedLifetime project)
    {
        // The read connection is disposed when the method returns, after the facades are gathered.
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        var facades = new Factory<IConcurrentActualFamilyFacadesDataProvider>().Create(project).GatherFacades(read);
        new Factory<IConcurrentActualFamilyFacadesDataHolder>().Create(project).SetData(new ActualFamilyFacadesData(facades));
        // Takes the first string-valued property over all facades in their dictionary's order;
        // First throws when the model has none.
        return facades.Values.SelectMany(f => f.Properties.AsEnumerable().Select(p => (f, p))).First(x => x.p.Type.ValueType == typeof(string));
    }

    /// <summary>
    /// Serves as both the factory and the view model it returns, so the test can reach the
    /// callbacks the formula view model supplies.
    /// </summary>
    internal sealed class Selection : ISelectGuaranteedOrAnyFamilyViewModelFactory, ISelectGuaranteedOrAnyFamilyViewModel
    {
        public Action<ConstantList<PropertyInHierarchyData>>? AddNestedProperty { get; private set; }

        public ITreeListBoxItem SelectedItem { get; set; } = null!;

        public ISelectGuaranteedOrAnyFamilyViewModel Create(Func<IEnumerable<IFamilyFacadeData>> familiesProvider, IFamilyAllowabilityFilter familyFilter,
            ICommand doubleClickCommand = null!, Action<FamilyLocationInHierarchy> addPropertyWithFamilyLocation = null!,
            Action<ConstantList<PropertyInHierarchyData>> addNestedProperty = null!)
        {
            // Only the nested-property callback is kept; the provider, filter and other callbacks
            // are ignored.
            AddNestedProperty = addNestedProperty;
            return this;
        }
    }
}
