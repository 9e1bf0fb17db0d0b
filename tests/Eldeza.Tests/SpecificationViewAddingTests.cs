/*
 * Covers adding and reading specification views in a running project. The first test writes a
 * program options repository with two equipment types and opens a project. It then sends an add
 * specification view command and checks the written view in the model and later in the client data
 * cache. The second test builds a catalog family and two component instances, only one of which is
 * included in the specification, and asks for the data of the view and of a view id that does not
 * exist. The third test resolves the explorer's context menu command by its id and checks which
 * product categories it accepts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CommonValueObjects;
using Eldeza.ContextMenu;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Xunit;
using ReactorStrings = Eldeza.Editor.Basic.Reactors.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// A specification view added to a project through the command bus (Eldeza.Editor.Basic.Reactors's handler, which takes the equipment types
/// family from the program options repository that Eldeza.ServerUtils's import helper finds) and read back from the model and the
/// data cache (the view's description); a specification's data read through Eldeza.Editor.Basic.Reactors's get-data handler; and Eldeza.ProjectDemo's
/// explorer command that adds the view, offered on components only.
/// </summary>
public sealed class SpecificationViewAddingTests : IDisposable
{
    /// <summary>
    /// Default transaction info; only WriteProgramOptions writes with it.
    /// </summary>
    private static readonly TransactionInfo Write = new(TransactionDescription.Default, TransactionMode.Default);

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_specification_view_added_through_the_command_bus_is_named_by_its_type_and_starts_with_every_equipment_type()
    {
        using var application = new StartedApplication(_dataFolder);
        // The options repository is written before the test's project opens, with Grilles first
        // and Fans second.
        await WriteProgramOptions(application, "Grilles", "Fans");
        // The project lives in its own subfolder, apart from the other project that
        // WriteProgramOptions opened under the same data folder.
        await using var project = await application.OpenProject(Path.Combine(_dataFolder, "project"));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId product = default;
        // Only the product id is kept; the command below takes its model id.
        Assert.True(repository.TryExecuteTransaction(access => product = access.NewNamedProduct("Room", null).Id, TransactionDescription.AddingProduct));

        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new AddSpecificationViewCommand(product.ModelId, SpecificationType.BySystem)).WaitAsync(TimeSpan.FromSeconds(30));

        // Only success is checked; the command output itself is discarded.
        Assert.True(result.TryGetOutput(out _));
        string name;
        using (var read = repository.ReadConnection(false))
        {
            Assert.True(read.TryGetProduct(product, out var written));
            // After the command, the product must hold exactly one specification view.
            var view = Assert.Single(written.ModelViewsRead.OfType<IReadOnlySpecificationView>());
            name = view.GetPredefinedFacadeOrThrow<IViewPath>().ViewName;
            Assert.Equal(SpecificationType.BySystem, view.GetPredefinedFacadeOrThrow<ISpecificationType>().Type);
            Assert.True(view.TryGetPredefinedFacade(out ISpecificationOrder? _));
            Assert.True(view.TryGetCustomFacade(out ISpecificationEquipmentTypesOrder? equipment));
            // The equipment list matches the range given to the options family, in the same order,
            // so the view starts with every type the options offer.
            Assert.Equal(["Grilles", "Fans"], equipment.EquipmentTypes!.Select(type => type.Value));
        }

        // The name is the localized Specification resource string followed by a colon and a space,
        // then whatever text comes after.
        Assert.StartsWith(ReactorStrings.Specification + ": ", name);
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // Waits up to 20 seconds for the client cache to report specification view data with the
        // same view name.
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsData().Products.Any(p => p.TryGetData(out var data)
            && data.Views.Any(v => v.TryGetData(out var viewData) && viewData is ISpecificationViewData specification && specification.Path.ViewName == name)),
            TimeSpan.FromSeconds(20)));
    }

    [Fact]
    public async Task A_specification_s_data_lists_the_instances_included_in_it_with_their_catalog_entry_and_a_missing_view_gets_none()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
        var types = new Factory<IConcurrentTypeDefinitionSchema>().Create(project);
        var fields = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project);
        // Field ids for the catalog's chapter and description, used both to declare the properties
        // and to set them on each component.
        var chapter = fields.FromCustomFacade<ISpecificationCatalog, CustomEnumValue>(catalog => catalog.SpecificationChapter);
        var description = fields.FromCustomFacade<ISpecificationCatalog, string?>(catalog => catalog.Description);
        ViewId view = default;
        ProductInstanceId included = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var catalog = access.NewCustomFamilyDescription("Catalog");
            // Links the custom family to the catalog facade's description id in the schema.
            catalog.FacadeId = schema.GetCustomFamilyDescriptionId<ISpecificationCatalog>();
            catalog.AddPropertyDescription(chapter, types.GetTypeDefinition(typeof(CustomEnumValue)).TypeDefinitionId, "Chapter");
            catalog.AddPropertyDescription(description, types.GetTypeDefinition(typeof(string)).TypeDefinitionId, "Description");
            // Makes a component product with the inclusion flag, the catalog family added, the
            // chapter set to Ventilation and the given description.
            IProduct Component(bool inSpecification, string text)
            {
                var component = access.NewProduct();
                component.GetOrAddFamily<ISpecificationProject>().EditableFacade().SetProperty(p => p.IncludeInSpecification, inSpecification);
                Assert.True(component.TryAddFamily(catalog.AsReadOnly(), out var family));
                family.GetProperty(chapter).SetUntypedValue(new CustomEnumValue("Ventilation"));
                family.GetProperty(description).SetUntypedValue(text);
                return component;
            }

            var room = access.NewProduct();
            view = room.NewView<ISpecificationView>().Id;
            // Both components are nested in the room beside its specification view; only the first
            // is flagged for inclusion, and only its instance id is kept.
            included = room.NewProductInstance(Component(true, "Supply fan")).Id;
            room.NewProductInstance(Component(false, "Spare fan"));
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        var listed = await client.ExecuteCommandAsync(new GetSpecificationViewDataCommand(view)).WaitAsync(TimeSpan.FromSeconds(30));
        // Uses the same model as the real view but a fresh object id, so no such view exists.
        var missing = await client.ExecuteCommandAsync(new GetSpecificationViewDataCommand(new ViewId(new RepositoryObjectId(view.DataObjectId.ModelId, new ModelObjectId(Guid.NewGuid())))))
            .WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(listed.TryGetOutput(out var content));
        var element = Assert.Single(content.Elements.AsEnumerable());
        // The single element is the included instance with its catalog description and chapter;
        // the excluded spare fan does not appear.
        Assert.Equal((included, "Supply fan", "Ventilation"), (element.Id, element.SpecificationDescription, element.SpecificationChapter.Value));
        // For the unknown view the command yields no output.
        Assert.False(missing.TryGetOutput(out _));
    }

    [Fact]
    public async Task Adding_a_specification_view_is_offered_on_components_only()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var clickHandler = new Factory<IProductItemClickHandler>().Create(project);
        // Single fails unless exactly one registered command has this id.
        var command = new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project)
            .Single(c => c.Id == "AddSpecificationViewContextMenuCommand");

        // Builds a product item that carries only the given category and an empty product id, and
        // asks the command whether it can run on it.
        bool Offered(CategoryName category) =>
            command.CanExecute([new ProductItem("Fan", ProductId.Empty, clickHandler, new(ConstantList.Create(category)), new RepositoryItemComparer())]);

        // Expected: offered for components, and not for documentation sets or templates.
        Assert.Equal([true, false, false], new[] { BuiltInCategories.Components, BuiltInCategories.DocumentationSets, BuiltInCategories.Template }.Select(Offered));
    }

    /// <summary>
    /// The program options repository (under the program's local data folder) holding the equipment types family of
    /// the specification, whose range offers the given types.
    /// </summary>
    private async Task WriteProgramOptions(StartedApplication application, params string[] equipmentTypes)
    {
        // The options folder is common/ProgramOptions under the application's local data folder;
        // it is created first because the repository file goes inside it.
        var programOptions = Path.Combine(new Factory<Eldeza.Application.IApplicationInformation>().Create(application.Lifetime).LocalAppDataFolder,
            "common", "ProgramOptions");
        Directory.CreateDirectory(programOptions);
        // A second project supplies the schema, type definition and field id services; it is
        // disposed on return, after the repository declared below it.
        await using var other = await application.OpenProject(Path.Combine(_dataFolder, "other"));
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(other);
        // Type definition for a list of custom enum values, which is the type of the equipment
        // types property.
        var list = new Factory<IConcurrentTypeDefinitionSchema>().Create(other).GetTypeDefinition(typeof(IReadOnlyList<CustomEnumValue>)).TypeDefinitionId;
        var field = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(other)
            .FromCustomFacade<ISpecificationEquipmentTypesOrder, IReadOnlyList<CustomEnumValue>?>(order => order.EquipmentTypes);
        using var repository = new Factory<IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository>>().Create(other)
            .Create(other, Path.Combine(programOptions, "StandardProgramOptions.repository"));
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var family = access.NewCustomFamilyDescription("Equipment types order");
            family.FacadeId = schema.GetCustomFamilyDescriptionId<ISpecificationEquipmentTypesOrder>();
            // The property's valid range is the given types in their order, each wrapped as a
            // custom enum value; with no types the range is an empty array.
            family.AddPropertyDescription(field, list, "Equipment types").RangeValidValues = equipmentTypes.Select(type => new CustomEnumValue(type)).ToArray();
        }, Write));
    }

    /// <summary>
    /// Deletes the per-test data folder.
    /// </summary>
    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);
}
