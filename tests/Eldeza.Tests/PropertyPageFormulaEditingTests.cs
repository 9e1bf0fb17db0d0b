/*
 * Tests the indirect formula's pieces and the dependency dialogs of the property page. The
 * substring tests split a formula against a hand-built Duct family that has an int Flow property.
 * They send a piece through the DTO converter, as a paste does, and build a formula back from
 * pieces. One of them uses the converters with no application and an empty family set. The dialog
 * tests get Comment from PagePropertyAsync and make the dialog's view model in a lifetime nested
 * in the project. They pick the product in the dialog's tree, set the dependency, and read Comment
 * back from the model with ReadComment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Wpf;
using Eldeza.CustomFunctions.UI;
using Eldeza.ExpressionEvaluator;
using Eldeza.PropertyPage.FormulaEditing.ProductStructureTree;
using Eldeza.ProductSelectionSet;
using Eldeza.Core;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.Product.Gui;
using Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing;
using Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing;
using Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.Dto;
using Eldeza.PropertyPage.FormulaEditing.Resources;
using Eldeza.PropertyPage.FormulaEditing.ViewModels;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.SpaceModel;
using Xunit;
using static Eldeza.Tests.TableViewProfileDataBuildingTests;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.PropertyPage.FormulaEditing: the indirect formula's pieces as the project lifetime's converters make them (split, pasted, built back), and the
/// dependency dialogs (dependent field, formula) as Eldeza.ModelsRepository.PropertyPage's menu items open them: their view models made by the project's
/// factories for a property the property page's controllers describe, the other object's properties listed by Eldeza.ModelsRepository.DataCache.Implementation's
/// controller when it is picked in the product tree, and the dependency set sent to Eldeza.Editor.Basic.Reactors's handlers and read back from
/// the model.
/// </summary>
public sealed class PropertyPageFormulaEditingTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary data folder, named by a fresh GUID.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_indirect_formula_splits_into_named_properties_and_a_pasted_property_is_bound_to_the_editors_instance()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // One family, Duct, and the field id of its Flow property, with no instance given.
        var (families, flow) = Families(new Factory<IConcurrentTypeDefinitionSchema>().Create(project));
        var converter = new Factory<IConcurrentIndirectFormulaRepresentationConverter>().Create(project);
        // Single picks the one DTO converter registered for property pieces.
        var dtoConverter = new Factory<IReadOnlyList<IExpressionSubstringDtoConverter>>().Create(project)
            .Single(c => c.ValueType == typeof(IndirectFormulaPropertySubstring));

        // "{0}" stands for the first dependency, Flow. It shows as "<Duct.Flow>" (family name and
        // property name), and the rest, " * 2", becomes a second piece.
        var pieces = converter.SplitToSubstrings(new IndirectFormulaEvaluationDependencies("{0} * 2", ConstantList.Create(flow)), families).ToList();
        // The editor's state is a facade of the editor view model with the family set and a new
        // dependency instance id.
        var editor = new IndirectFormulaStateProvider(Facade.Of<IIndirectFormulaEditorViewModel>(("ActualFamilyFacadesData", families),
            ("DependencyInstanceId", (Optional<ProductInstanceId>)new ProductInstanceId(Id()))));
        // Goes to a DTO and back with the editor's state, so the pasted piece takes the editor's
        // instance id; the split piece had none.
        var pasted = (IndirectFormulaPropertySubstring)dtoConverter.FromDto(dtoConverter.ToDto(pieces[0], editor), editor);

        Assert.Equal(new[] { "<Duct.Flow>", " * 2" }, pieces.Select(p => p.Text));
        Assert.Equal(editor.GetDependencyInstanceId(), pasted.InstanceFieldId.ProductInstanceId);
        Assert.Equal("<Duct.Flow>", pasted.Text);
        // The pieces [" * 2", pasted, pasted] rebuild by keeping the text and numbering the
        // property pieces in order. This gives " * 2{0}{1}", with the same field id listed twice
        // as dependencies.
        var rebuilt = converter.BuildFormula(ConstantList.Create<IIndirectFormulaSubstring>(pieces[1], pasted, pasted));
        Assert.Equal(" * 2{0}{1}", rebuilt.Expression);
        Assert.Equal(new[] { pasted.InstanceFieldId, pasted.InstanceFieldId }, rebuilt.Dependencies.AsEnumerable());
    }

    [Fact]
    public void A_missing_property_or_placeholder_still_shows_and_a_paste_without_editor_state_is_an_error()
    {
        // An empty family set, keyed by facade id.
        var families = new ActualFamilyFacadesData(Array.Empty<IFamilyFacadeData>().ToConstantDictionary(f => f.FacadeId));
        // The Flow field of a facade made from a new GUID, which is not in the set.
        var unknown = new IndirectInstanceFieldId(Optional<ProductInstanceId>.None,
            new NestedFamilyFieldIdInHierarchy(new FamilyFieldIdInHierarchy(new FamilyFacadeId(Guid.NewGuid()), new DataValueFieldId("Flow"), FamilyLocationInHierarchy.Self)));

        // "{0}" points at the unknown field, and "{1}" has no dependency in the list at all.
        var pieces = new ConcurrentIndirectFormulaRepresentationConverter()
            .SplitToSubstrings(new IndirectFormulaEvaluationDependencies("{0}+{1}", ConstantList.Create(unknown)), families).ToList();
        // A paste with no editor state: null! is passed for it both to ToDto and to FromDto.
        var pasted = new IndirectFormulaPropertySubstringDtoConverter().FromDto(new IndirectFormulaPropertySubstringDtoConverter()
            .ToDto(IndirectFormulaPropertySubstring.Create("<Duct.Flow>", unknown), null!), null!);

        // Only the piece for the unknown field has an error. The piece for "{1}" shows the same
        // "not found" text without an error.
        Assert.Equal(new[] { true, false, false }, pieces.Select(p => p.HasError));
        Assert.Equal(new[] { $"<{Strings.ParameterNotFound}>", "+", $"<{Strings.ParameterNotFound}>" }, pieces.Select(p => p.Text));
        Assert.True(pasted.HasError);
        // The pasted piece that has an error holds the default field id.
        Assert.Equal(new IndirectInstanceFieldId(), ((IndirectFormulaPropertySubstring)pasted).InstanceFieldId);
    }

    [Fact]
    public async Task The_dependent_field_dialog_opened_for_a_property_of_the_page_makes_it_take_the_selected_property_s_value_in_the_model()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (product, family, comment) = await PagePropertyAsync(project);
        // The dialog's lifetime is nested in the project and disposed before it.
        await using var dialogLifetime = project.CreateAsyncLifetime();
        // The factory comes from the project and is then called with the dialog's lifetime, the
        // product and the Comment property.
        var viewModel = new Factory<IFactory<IDataCacheEntry<IProductData>, SingleFamilyProperty, IConcurrentDependentFieldSettingViewModel>>()
            .Create(project).Create(dialogLifetime, product, comment);

        // Picks the Duct product in the dialog's product tree, which lists its properties.
        await viewModel.SelectionChangedAsync(ConstantSet.Create(product.Id));
        // Waits for a property whose value is "Duct", the name the product was given, and selects
        // it.
        viewModel.SelectedProperty = await Poll.Value(() => viewModel.Properties.FirstOrDefault(p => Equals(p.Value, "Duct")));
        viewModel.SetDependencyCommand.Execute(null);

        // No property named Comment is listed for the product whose Comment is being set.
        Assert.DoesNotContain(viewModel.Properties, p => p.DisplayName == "Comment");
        // After the dependency is set, Comment evaluates in the model to the selected property's
        // value.
        Assert.Equal("Duct", await Poll.Value(() => ReadComment(project, family, p => p.Evaluate().Value is "Duct" ? "Duct" : null)));
    }

    [Fact]
    public async Task The_formula_dialog_puts_a_dependency_in_place_of_the_selected_text_and_the_formula_is_written_to_the_model()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (product, family, comment) = await PagePropertyAsync(project);
        await using var dialogLifetime = project.CreateAsyncLifetime();
        var viewModel = new Factory<IFactory<IDataCacheEntry<IProductData>, SingleFamilyProperty, IConcurrentFormulaFieldSettingViewModel>>()
            .Create(project).Create(dialogLifetime, product, comment);
        await viewModel.SelectionChangedAsync(ConstantSet.Create(product.Id));
        viewModel.SelectedProperty = await Poll.Value(() => viewModel.Properties.FirstOrDefault(p => Equals(p.Value, "Duct")));
        // Adds the selected property to the dialog's dependencies; the first one is taken as name
        // below.
        viewModel.AddDependencyCommand.Execute(null);
        var name = await Poll.Value(() => viewModel.Dependencies.FirstOrDefault());

        // In "ToUpper(x)" the x is at index 8 with length 1. Replacing it with "{0}" gives
        // "ToUpper({0})", and the selection starts at 8 + 3 = 11.
        viewModel.Expression = "ToUpper(x)";
        // A dependency's item is replaced when its family's description arrives, which drops a selection of the item
        // before it: the dependency is selected and put in until the expression takes it.
        await Poll.Value(() =>
        {
            viewModel.SelectedDependency = viewModel.Dependencies.FirstOrDefault();
            (viewModel.SelectionStart, viewModel.SelectionLength) = (8, 1);
            // Each try gives null while the expression is unchanged, so the poll repeats until the
            // dependency goes in.
            viewModel.AddDependencyToExpression(true);
            return viewModel.Expression == "ToUpper(x)" ? null : viewModel.Expression;
        });
        viewModel.SetDependencyCommand.Execute(null);

        Assert.Equal(("ToUpper({0})", 11), (viewModel.Expression, viewModel.SelectionStart));
        // The formula upper-cases the product's name: "Duct" becomes "DUCT".
        Assert.Equal("DUCT", await Poll.Value(() => ReadComment(project, family, p => p.Evaluate().Value is "DUCT" ? "DUCT" : null)));
        // Reads the formula's evaluation dependencies, which must exist once the value above has
        // been written.
        var formula = ReadComment(project, family, p => p.Evaluate().EvaluationDependencies)!;
        Assert.Equal("ToUpper({0})", formula.Expression);
        // The formula's only direct dependency is the field id of the dependency the dialog added.
        Assert.Equal(new[] { name.FieldId }, formula.ActualDependencies.GetDirectDependenciesOrEmpty(allowConvertedFromIndirect: false).AsEnumerable());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A product of the model with a family, and its Comment as the property page's menu items hand it to a dialog: the
    /// family's description read through a selected objects client (the controllers answer it), the product the one of
    /// the family's model among the products the project's cache holds.
    /// </summary>
    private static async Task<(IDataCacheEntry<IProductData> Product, FamilyId Family, SingleFamilyProperty Comment)> PagePropertyAsync(IAsyncNestedLifetime project)
    {
        // Assigned inside the transaction and read after it.
        ProductId productId = default;
        FamilyId familyId = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var duct = access.NewNamedProduct("Duct", null);
            (productId, familyId) = (duct.Id, duct.GetOrAddFamily<ISpecificationProject>().Id);
        }, TransactionDescription.AddingProduct));
        // The selected objects client monitors the product; its families' descriptions arrive
        // later, so they are polled for.
        var page = new Factory<IConcurrentSelectedObjectsClient>().Create(project);
        await page.SetObjectToMonitorAsync(productId.AsUntyped());
        // Takes the first family whose description has a Comment property.
        var family = await Poll.Value(() => page.CurrentData?.Families.Select(f => f.GetData())
            .FirstOrDefault(f => f?.TryGetPropertyDescription(new DataValueFieldId("Comment"), out _) == true));
        // This lookup is known to succeed from the filter above; it is repeated to get the
        // description itself.
        family.TryGetPropertyDescription(new DataValueFieldId("Comment"), out var comment);
        // Single requires the family to have exactly one owner id.
        var owner = family.OwnerFamilyIds.Single();
        // Waits until the client repository's products include the one in the owner's model.
        var product = await Poll.Value(() => new Factory<IConcurrentClientRepository>().Create(project).GetProductsData().Products
            .FirstOrDefault(p => p.Id.DataObjectId.ModelId == owner.TopObjectId.ModelId));
        // The owner found through the page must be the family the transaction made.
        Assert.Equal(familyId, owner);
        return (product, familyId, new SingleFamilyProperty(owner, comment!));
    }

    /// <summary>
    /// Runs the read on Comment as a read-only property in a new transaction. It returns null when
    /// the read gives null or the lambda never ran; the transaction's result is not checked.
    /// </summary>
    private static T? ReadComment<T>(IAsyncNestedLifetime project, FamilyId family, Func<IReadOnlyPropertyInstance, T?> read) where T : class
    {
        T? value = null;
        new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
            value = read(access.GetPredefinedFamily(family).GetProperty(new DataValueFieldId("Comment")).ToReadOnly()), TransactionDescription.Default);
        return value;
    }

    /// <summary>
    /// Builds the Duct facade with one visible int property Flow, keyed by a new facade id. The
    /// Flow field id it returns has no instance and the Self location.
    /// </summary>
    private static (IActualFamilyFacadesData Families, IndirectInstanceFieldId Flow) Families(IConcurrentTypeDefinitionSchema schema)
    {
        var facadeId = new FamilyFacadeId(Guid.NewGuid());
        var flow = new PropertyData("Flow", "", new DataValueFieldId("Flow"), schema.GetTypeDefinition(typeof(int)), "", Array.Empty<CustomEnumValue>(), PropertyEditMode.Visible, null);
        var duct = Facade.Of<IFamilyFacadeData>(("Name", "Duct"), ("FacadeId", facadeId), ("Properties", ConstantList.Create<IPropertyData>(flow)));
        return (new ActualFamilyFacadesData(new[] { duct }.ToConstantDictionary(f => f.FacadeId, f => f)),
            new IndirectInstanceFieldId(Optional<ProductInstanceId>.None, new NestedFamilyFieldIdInHierarchy(new FamilyFieldIdInHierarchy(facadeId, flow.Id, FamilyLocationInHierarchy.Self))));
    }

    /// <summary>
    /// An instance id made from two new GUIDs.
    /// </summary>
    private static InstanceId Id() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
}
