using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
/// 074: the indirect formula's pieces as the project lifetime's converters make them (split, pasted, built back), and the
/// dependency dialogs' view models (dependent field, formula) sending the dependency they set. The dialog is made for a
/// product of the model with the project's tree selector, selection client and schema, and a commands client that keeps
/// what is sent.
/// </summary>
public sealed class PropertyPageFormulaEditingTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_indirect_formula_splits_into_named_properties_and_a_pasted_property_is_bound_to_the_editors_instance()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (families, flow) = Families(new Factory<IConcurrentTypeDefinitionSchema>().Create(project));
        var converter = new Factory<IConcurrentIndirectFormulaRepresentationConverter>().Create(project);
        var dtoConverter = new Factory<IReadOnlyList<IExpressionSubstringDtoConverter>>().Create(project)
            .Single(c => c.ValueType == typeof(IndirectFormulaPropertySubstring));

        var pieces = converter.SplitToSubstrings(new IndirectFormulaEvaluationDependencies("{0} * 2", ConstantList.Create(flow)), families).ToList();
        var editor = new IndirectFormulaStateProvider(Facade.Of<IIndirectFormulaEditorViewModel>(("ActualFamilyFacadesData", families),
            ("DependencyInstanceId", (Optional<ProductInstanceId>)new ProductInstanceId(Id()))));
        var pasted = (IndirectFormulaPropertySubstring)dtoConverter.FromDto(dtoConverter.ToDto(pieces[0], editor), editor);

        Assert.Equal(new[] { "<Duct.Flow>", " * 2" }, pieces.Select(p => p.Text));
        Assert.Equal(editor.GetDependencyInstanceId(), pasted.InstanceFieldId.ProductInstanceId);
        Assert.Equal("<Duct.Flow>", pasted.Text);
        var rebuilt = converter.BuildFormula(ConstantList.Create<IIndirectFormulaSubstring>(pieces[1], pasted, pasted));
        Assert.Equal(" * 2{0}{1}", rebuilt.Expression);
        Assert.Equal(new[] { pasted.InstanceFieldId, pasted.InstanceFieldId }, rebuilt.Dependencies.AsEnumerable());
    }

    [Fact]
    public void A_missing_property_or_placeholder_still_shows_and_a_paste_without_editor_state_is_an_error()
    {
        var families = new ActualFamilyFacadesData(Array.Empty<IFamilyFacadeData>().ToConstantDictionary(f => f.FacadeId));
        var unknown = new IndirectInstanceFieldId(Optional<ProductInstanceId>.None,
            new NestedFamilyFieldIdInHierarchy(new FamilyFieldIdInHierarchy(new FamilyFacadeId(Guid.NewGuid()), new DataValueFieldId("Flow"), FamilyLocationInHierarchy.Self)));

        var pieces = new ConcurrentIndirectFormulaRepresentationConverter()
            .SplitToSubstrings(new IndirectFormulaEvaluationDependencies("{0}+{1}", ConstantList.Create(unknown)), families).ToList();
        var pasted = new IndirectFormulaPropertySubstringDtoConverter().FromDto(new IndirectFormulaPropertySubstringDtoConverter()
            .ToDto(IndirectFormulaPropertySubstring.Create("<Duct.Flow>", unknown), null!), null!);

        Assert.Equal(new[] { true, false, false }, pieces.Select(p => p.HasError));
        Assert.Equal(new[] { $"<{Strings.ParameterNotFound}>", "+", $"<{Strings.ParameterNotFound}>" }, pieces.Select(p => p.Text));
        Assert.True(pasted.HasError);
        Assert.Equal(new IndirectInstanceFieldId(), ((IndirectFormulaPropertySubstring)pasted).InstanceFieldId);
    }

    [Fact]
    public async Task The_dependent_field_dialog_opened_for_a_property_of_the_page_makes_it_take_the_selected_property_s_value_in_the_model()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (productId, familyId) = ProductWithFamily(project);
        // As the property page reads the product's families: through a selected objects client the controllers answer.
        var page = new Factory<IConcurrentSelectedObjectsClient>().Create(project);
        await page.SetObjectToMonitorAsync(productId.Id);
        var family = await Poll(() => page.CurrentData?.Families.Select(f => f.GetData())
            .FirstOrDefault(f => f?.TryGetPropertyDescription(new DataValueFieldId("Comment"), out _) == true));
        family.TryGetPropertyDescription(new DataValueFieldId("Comment"), out var comment);
        var owners = family.OwnerFamilyIds;
        // As 169's menu item: the product of the family's model, among the products the project's cache holds.
        var product = await Poll(() => new Factory<IConcurrentClientRepository>().Create(project).GetProductsData().Products
            .FirstOrDefault(p => p.Id.DataObjectId.ModelId == owners[0].TopObjectId.ModelId));
        await using var dialogLifetime = project.CreateAsyncLifetime();
        var viewModel = new Factory<IFactory<IDataCacheEntry<IProductData>, SingleFamilyProperty, IConcurrentDependentFieldSettingViewModel>>()
            .Create(project).Create(dialogLifetime, product, new SingleFamilyProperty(owners[0], comment!));

        await viewModel.SelectionChangedAsync(ConstantSet.Create(productId.Id));
        viewModel.SelectedProperty = await Poll(() => viewModel.Properties.FirstOrDefault(p => Equals(p.Value, "Duct")));
        viewModel.SetDependencyCommand.Execute(null);

        Assert.Equal(familyId, owners.Single());
        Assert.DoesNotContain(viewModel.Properties, p => p.DisplayName == "Comment");
        Assert.Equal("Duct", await Poll(() =>
        {
            string? value = null;
            new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
                value = access.GetPredefinedFamily(familyId).AsPredefined<ISpecificationProject>().Facade().Comment, TransactionDescription.Default);
            return value;
        }));
    }

    [Fact]
    public async Task The_formula_dialog_puts_a_dependency_at_the_caret_or_the_end_and_sends_the_formula_with_its_dependencies()
    {
        using var application = new StartedApplication(_dataFolder);
        var commands = DispatchProxy.Create<IConcurrentRepositoryCommandsClient, SentCommands>();
        await using var project = await application.OpenProject(_dataFolder);
        var (product, owner) = ProductWithFamily(project);
        var viewModel = new ConcurrentFormulaFieldSettingViewModel(project, new Factory<IConcurrentSelectedObjectsClient>(),
            product, new SingleFamilyProperty(owner,
                Facade.Of<IPropertyDescriptionData>(("PropertyId", new DataValueFieldId("Flow")), ("ValueType", typeof(double)))),
            new Factory<IConcurrentProductStructureTreeSelector>().Create(project), new Factory<IConcurrentSelectedObjectsClient>().Create(project), commands,
            new Factory<IConcurrentExpressionEvaluator>().Create(project), new Factory<IConcurrentTypeDefinitionSchema>().Create(project),
            new Factory<IConcurrentFunctionsViewModel>().Create(project), new Factory<IConcurrentUIDispatcherManager>().Create(project),
            new Factory<INonModalWindowService>().Create(project));
        var area = new PropertyDescriptionDataViewModel(new InstanceFieldId(new FamilyId(Id()), new DataValueFieldId("Area")));
        viewModel.Dependencies.Add(area);
        viewModel.SelectedDependency = area;

        viewModel.Expression = "2 * ";
        viewModel.AddDependencyToExpression(false);
        (viewModel.SelectionStart, viewModel.SelectionLength) = (0, 1);
        viewModel.AddDependencyToExpression(true);
        viewModel.SetDependencyCommand.Execute(null);

        Assert.Equal(("{0} * {0}", 3), (viewModel.Expression, viewModel.SelectionStart));
        var sent = Assert.IsType<SetFormulaPropertyCommand>(Assert.Single(((SentCommands)(object)commands).Sent));
        Assert.Equal((new InstanceFieldId(owner, new DataValueFieldId("Flow")), "{0} * {0}"), (sent.DependentFieldId, sent.Expression));
        Assert.Equal(new[] { area.FieldId }, sent.Variables.AsEnumerable());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Polls until the read gives a value (the caches are filled by their controllers, asynchronously).
    /// </summary>
    private static async Task<T> Poll<T>(Func<T?> read) where T : class
    {
        var until = DateTime.UtcNow.AddSeconds(30);
        T? value;
        while ((value = read()) is null)
        {
            Assert.True(DateTime.UtcNow < until, "Timed out");
            await Task.Delay(50);
        }
        return value;
    }

    /// <summary>
    /// A product of the model with a family, the product's entry as the project's product data cache hands it out.
    /// </summary>
    private static (IDataCacheEntry<IProductData> Product, FamilyId Family) ProductWithFamily(IAsyncNestedLifetime project)
    {
        ProductId product = default;
        FamilyId family = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var duct = access.NewNamedProduct("Duct", null);
            (product, family) = (duct.Id, duct.GetOrAddFamily<ISpecificationProject>().Id);
        }, TransactionDescription.AddingProduct));
        return (new Factory<IConcurrentDataCacheWithCreation<IProductData>>().Create(project).GetOrAddDataCacheEntry(product.AsUntyped()), family);
    }

    private static (IActualFamilyFacadesData Families, IndirectInstanceFieldId Flow) Families(IConcurrentTypeDefinitionSchema schema)
    {
        var facadeId = new FamilyFacadeId(Guid.NewGuid());
        var flow = new PropertyData("Flow", "", new DataValueFieldId("Flow"), schema.GetTypeDefinition(typeof(int)), "", Array.Empty<CustomEnumValue>(), PropertyEditMode.Visible, null);
        var duct = Facade.Of<IFamilyFacadeData>(("Name", "Duct"), ("FacadeId", facadeId), ("Properties", ConstantList.Create<IPropertyData>(flow)));
        return (new ActualFamilyFacadesData(new[] { duct }.ToConstantDictionary(f => f.FacadeId, f => f)),
            new IndirectInstanceFieldId(Optional<ProductInstanceId>.None, new NestedFamilyFieldIdInHierarchy(new FamilyFieldIdInHierarchy(facadeId, flow.Id, FamilyLocationInHierarchy.Self))));
    }

    private static InstanceId Id() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    public class SentCommands : DispatchProxy
    {
        public List<object?> Sent { get; } = new();

        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
        {
            Sent.Add(args![0]);
            return null;
        }
    }
}
