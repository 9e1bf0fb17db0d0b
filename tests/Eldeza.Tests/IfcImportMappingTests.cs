using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcMapping;
using Eldeza.IfcStructureBuilding;
using Eldeza.Functional;
using Eldeza.Import.Commands;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Import.CommandHandlers's IFC families mapper, as the opened project's IFC structure builder (Eldeza.IfcStructureBuilding) asks it: the helper's (Eldeza.IfcImportTool.Xbim5) answer for a
/// shipped file is built into the model structure, the IFC properties no mapping covers landing in families made from IFC.
/// </summary>
public sealed class IfcImportMappingTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_helpers_answer_is_built_into_components_whose_unmapped_properties_are_families_made_from_ifc()
    {
        var dto = await ExtractProducts();
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);

        var (fromIfc, errors) = Build(project, dto, IfcPropertiesImportMode.AllIfcProperties);

        Assert.Equal("D-1", fromIfc["Pset_Test - Reference"]);
        // An IFC length measure (the file's millimetres) is read as a length in metres.
        Assert.Equal(0.4, Assert.IsType<Meter>(fromIfc["Pset_Test - Width"]).Value, 9);
        Assert.Equal(2, fromIfc.Count);
        // No mapping file in the user's folder: the default mapping is empty, and that is reported.
        Assert.Contains("Can't read mapping info file", errors.GetAll());
    }

    [Fact]
    public async Task Only_the_properties_a_profile_describes_are_imported_in_that_mode()
    {
        var dto = await ExtractProducts();
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);

        var (fromIfc, _) = Build(project, dto, IfcPropertiesImportMode.OnlyDescribedInProfile);

        Assert.Empty(fromIfc);
    }

    [Fact]
    public async Task A_property_the_users_mapping_file_maps_lands_in_its_family_instead_of_one_made_from_ifc()
    {
        var dto = await ExtractProducts();
        using var application = new StartedApplication(_dataFolder);
        // The mapping file is read as the project's mapper factory starts with the project.
        var userFolder = new Factory<Eldeza.Application.IApplicationInformation>().Create(application.Lifetime).LocalAppDataFolder;
        Directory.CreateDirectory(userFolder);
        File.WriteAllText(Path.Combine(userFolder, "ifcMap.json"), """
            {"Mappings":{"IfcDuctSegment":[[{"FamilyName":"Marks","PropertiesMappings":{"Mark":{"PropertySet":"Pset_Test","Property":"Reference"}}}]]}}
            """);
        await using var project = await application.OpenProject(_dataFolder);
        var builder = new Factory<IConcurrentIfcStructureBuilder>().Create(project);
        var repository = new Factory<Eldeza.ModelsRepository.IConcurrentRepository>().Create(project);
        var names = new List<string>();
        object? mark = null;

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // A first import makes the family of the label property, whose value type the mapped family's property takes.
            var first = builder.BuildStructure(access, dto, ConstantSet<string>.Empty, IfcPropertiesImportMode.AllIfcProperties, new UniqueErrorsCollector());
            var label = Items(first.Components).SelectMany(component => Items(component.Families))
                .Single(family => family.FamilyDescription.Name == "Pset_Test - Reference").FamilyDescription.Properties.Single();
            var marks = access.NewCustomFamilyDescription("Marks");
            marks.AddPropertyDescription("Mark", label.ValueTypeDefinitionId);

            var second = builder.BuildStructure(access, dto, ConstantSet<string>.Empty, IfcPropertiesImportMode.AllIfcProperties, new UniqueErrorsCollector());
            var duct = Items(second.Components).Single(component => Items(second.Instances).Any(instance =>
                instance.IfcComponentGlobalId == component.IfcGlobalId && instance.IfcGlobalId.ToBase64String() == "1kTvXnbbzCWw8lcMd1dR4o"));
            names.AddRange(Items(duct.Families).Select(family => family.FamilyDescription.Name));
            mark = Items(duct.Families).Single(family => family.FamilyDescription.Name == "Marks").Properties[0].Value;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));

        Assert.Equal("D-1", mark);
        Assert.DoesNotContain("Pset_Test - Reference", names);
        Assert.Contains("Pset_Test - Width", names);
    }

    [Fact]
    public async Task The_import_command_brings_the_helpers_answer_into_the_open_project_as_products()
    {
        var dto = await ExtractProducts();
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<Eldeza.ModelsRepository.IConcurrentRepository>().Create(project);
        ProductId destination = default;
        Assert.True(repository.TryExecuteTransaction(access => destination = access.NewProduct().Id,
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        Assert.True(IfcModelFilePath.TryCreate(Path.Combine(AppContext.BaseDirectory, "TestFiles", "duct.ifc"), out var file));
        var command = new CreateProductFromIfcModelCommand(destination,
            new ImportIfcModelInfo(file, dto, new IfcImportParameters(ConstantSet<string>.Empty, Optional<ProductId>.None)),
            Optional<IfcModelConstructionRootSource>.None, Optional<ProductInstanceId>.None);

        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(command).WaitAsync(TimeSpan.FromSeconds(60));

        Assert.True(result.TryGetFallibleCommandOutput(out var errors, out var importedProjectId), string.Join("; ", errors));
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(destination, out var destinationProduct));
        // The destination holds the model's aggregating product, named after the file, made for the IFC project the command answers.
        var model = Assert.Single(destinationProduct.NestedInstances).Product;
        Assert.True(model.TryGetPredefinedFacade<IIfcModelAggregatingProduct>(out var aggregating));
        Assert.Equal(importedProjectId, aggregating.AggregatedIfcProjectId);
        // It holds the instances the file's components were imported as: the duct (the one with the file's Pset_Test)
        // stands on the storey the file contains it in.
        var duct = Assert.Single(model.NestedInstances, instance => instance.AsFamilyComposition().Families
            .Any(family => family.FamilyDescription.Name == "Pset_Test - Reference"));
        var storey = Assert.Single(model.NestedInstances, instance => instance.TryGetPredefinedFacade<ILevel>(out _));
        Assert.Equal(storey.GetPredefinedFamilyOrThrow<ILevel>().Id.AsUntyped(),
            duct.GetTransientFamilyEvenIfNotAttached<IProductCurrentLevel>().Facade().LevelId);
    }

    [Fact]
    public async Task The_update_command_rebuilds_the_imported_models_products_in_place_and_refuses_another_ifc_project()
    {
        var dto = await ExtractProducts();
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<Eldeza.ModelsRepository.IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        ProductId destination = default;
        Assert.True(repository.TryExecuteTransaction(access => destination = access.NewProduct().Id,
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        Assert.True(IfcModelFilePath.TryCreate(Path.Combine(AppContext.BaseDirectory, "TestFiles", "duct.ifc"), out var file));
        var info = new ImportIfcModelInfo(file, dto, new IfcImportParameters(ConstantSet<string>.Empty, Optional<ProductId>.None));
        var created = await client.ExecuteCommandAsync(new CreateProductFromIfcModelCommand(destination, info,
            Optional<IfcModelConstructionRootSource>.None, Optional<ProductInstanceId>.None)).WaitAsync(TimeSpan.FromSeconds(60));
        Assert.True(created.TryGetFallibleCommandOutput(out var errors, out var importedProjectId), string.Join("; ", errors));

        var updated = await client.ExecuteCommandAsync(new UpdateProductsFromIfcModelCommand(importedProjectId, info,
            Optional<IfcModelConstructionRootSource>.None)).WaitAsync(TimeSpan.FromSeconds(60));
        var foreign = await client.ExecuteCommandAsync(new UpdateProductsFromIfcModelCommand(new ImportedIfcProjectId(IfcGuid.NewIfcGuid()), info,
            Optional<IfcModelConstructionRootSource>.None)).WaitAsync(TimeSpan.FromSeconds(60));

        Assert.True(updated.TryGetFallibleCommandOutput(out errors, out _), string.Join("; ", errors));
        Assert.False(foreign.TryGetFallibleCommandOutput(out errors, out _));
        Assert.Equal(Eldeza.Import.CommandHandlers.Resources.Strings.ProductDoesNotMatchIfcModel, Assert.Single(errors));
        using var read = repository.ReadConnection(false);
        // The model's aggregating product is the one the import made, its duct rebuilt once, not added beside the first.
        Assert.True(read.TryGetProduct(destination, out var destinationProduct));
        var model = Assert.Single(destinationProduct.NestedInstances).Product;
        Assert.Single(model.NestedInstances, instance => instance.AsFamilyComposition().Families
            .Any(family => family.FamilyDescription.Name == "Pset_Test - Reference"));
    }

    [Fact]
    public async Task The_export_commands_offer_and_hand_on_the_imported_models_duct_and_storey_with_their_data()
    {
        var dto = await ExtractProducts();
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<Eldeza.ModelsRepository.IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        ProductId destination = default;
        Assert.True(repository.TryExecuteTransaction(access => destination = access.NewProduct().Id,
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        Assert.True(IfcModelFilePath.TryCreate(Path.Combine(AppContext.BaseDirectory, "TestFiles", "duct.ifc"), out var file));
        var imported = await client.ExecuteCommandAsync(new CreateProductFromIfcModelCommand(destination,
            new ImportIfcModelInfo(file, dto, new IfcImportParameters(ConstantSet<string>.Empty, Optional<ProductId>.None)),
            Optional<IfcModelConstructionRootSource>.None, Optional<ProductInstanceId>.None)).WaitAsync(TimeSpan.FromSeconds(60));
        Assert.True(imported.TryGetFallibleCommandOutput(out var importErrors, out _), string.Join("; ", importErrors));
        ProductId modelId;
        string ductGuid, storeyGuid;
        ProductInstanceId ductId;
        using (var read = repository.ReadConnection(false))
        {
            Assert.True(read.TryGetProduct(destination, out var destinationProduct));
            var model = Assert.Single(destinationProduct.NestedInstances).Product;
            modelId = model.Id;
            var importedDuct = Assert.Single(model.NestedInstances, instance => instance.AsFamilyComposition().Families
                .Any(family => family.FamilyDescription.Name == "Pset_Test - Reference"));
            ductId = importedDuct.Id;
            ductGuid = IfcGuid.CreateFromInstanceId(importedDuct.Id).ToBase64String();
            storeyGuid = IfcGuid.CreateFromInstanceId(Assert.Single(model.NestedInstances, instance => instance.TryGetPredefinedFacade<ILevel>(out _)).Id).ToBase64String();
        }

        // The instances Eldeza.CadProjectDemo.Commands's CAD command offers for export: the model's duct among them, under the model itself.
        var offered = await client.ExecuteCommandAsync(new GetProductInstancesToExportCommand(modelId.ModelId)).WaitAsync(TimeSpan.FromSeconds(60));
        Assert.True(offered.TryGetOutput(out var toExport));
        Assert.Contains(toExport.NestedProductInstances[modelId.AsUntyped()], instance => instance.Id.Equals(ductId));

        // The model's products handed on as the helper takes them (Eldeza.Import.Commands's command, as Eldeza.CadProjectDemo.Commands's CAD command sends it), no profile.
        var exported = await client.ExecuteCommandAsync(new ExportProductToIfcCommand(modelId.ModelId,
            new IfcExportParameters(IfcVersion.Ifc4, ConstantSet<InstanceId>.Empty, ConstantSet<InstanceId>.Empty, Optional<IfcExportProfileSelection>.None),
            new ExportProgress())).WaitAsync(TimeSpan.FromSeconds(60));

        Assert.True(exported.TryGetFallibleCommandOutput(out var errors, out var project_), string.Join("; ", errors));
        var objects = project_.ObjectInstances;
        var described = string.Join(" | ", objects.Select(o => $"{o.IfcGlobalId} {o.IfcObjectClass.Name} {o.InstanceName} level:{o.Level?.Label} ["
            + string.Join(", ", Properties(o).Select(property => $"{property.Name}={property.DtoValue}")) + "]"))
            + $" duct {ductGuid} storey {storeyGuid} contained: " + string.Join(",", project_.ContainedInRelations);
        var ductIndex = objects.ToList().FindIndex(o => o.IfcGlobalId.ToString() == ductGuid);
        var storeyIndex = objects.ToList().FindIndex(o => o.IfcGlobalId.ToString() == storeyGuid);
        Assert.True(ductIndex >= 0 && storeyIndex >= 0, described);
        var duct = objects[ductIndex];
        // The duct goes with its data (the file's Pset_Test values), the storey it was imported on with its level's number
        // (no default mapping file: no IFC class is mapped). (Its level is an old level, no construction: the export writes no storey outline for it, so
        // no containment; see README, Eldeza.Import.CommandHandlers.)
        Assert.True(Properties(duct).Any(property => Equals(property.DtoValue, "D-1")), described);
        Assert.True(Properties(objects[storeyIndex]).Any(property => Equals(property.DtoValue, "L1")), described);
    }

    /// <summary>
    /// An exported object's properties: its own and its type's (the product's, which the object's own leave out).
    /// </summary>
    private static IEnumerable<PropertyDataTransferObject> Properties(ObjectInstanceDataTransferObject exported) =>
        exported.PropertySets.Concat(exported.ObjectType?.PropertySets ?? []).SelectMany(set => set.Properties);

    /// <summary>
    /// The export's progress, as the CAD command's reporter takes it: nothing to show here.
    /// </summary>
    private sealed class ExportProgress : IIfcExportProgressReporter
    {
        public int Total { get; private set; }

        public void OnExportStarted(int totalTopLevelInstanceCount) => Total = totalTopLevelInstanceCount;

        public void OnTopLevelInstanceProcessed(string instanceName) => Assert.NotNull(instanceName);

        public void Dispose() => Total = 0;
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static List<T> Items<T>(ConstantList<T> list)
    {
        var items = new List<T>();
        foreach (var item in list)
        {
            items.Add(item);
        }

        return items;
    }

    /// <summary>
    /// Builds the structure in a transaction of the project's repository; gives the duct's families made from its
    /// Pset_Test properties (name and the one value each holds), read while the transaction's objects are open.
    /// </summary>
    private static (Dictionary<string, object> FromIfc, UniqueErrorsCollector Errors) Build(IAsyncNestedLifetime project, IfcProjectDataTransferObject dto,
        IfcPropertiesImportMode mode)
    {
        var builder = new Factory<IConcurrentIfcStructureBuilder>().Create(project);
        var repository = new Factory<Eldeza.ModelsRepository.IConcurrentRepository>().Create(project);
        var errors = new UniqueErrorsCollector();
        var fromIfc = new Dictionary<string, object>();
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var structure = builder.BuildStructure(access, dto, ConstantSet<string>.Empty, mode, errors);
            foreach (var component in structure.Components)
            {
                if (!structure.Instances.Any(instance => instance.IfcComponentGlobalId == component.IfcGlobalId && instance.IfcGlobalId.ToBase64String() == "1kTvXnbbzCWw8lcMd1dR4o"))
                {
                    continue;
                }

                foreach (var family in component.Families)
                {
                    if (family.FamilyDescription.Name.StartsWith("Pset_Test - ", StringComparison.Ordinal) && family.Properties.Count == 1)
                    {
                        fromIfc.Add(family.FamilyDescription.Name, family.Properties[0].Value);
                    }
                }
            }
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        return (fromIfc, errors);
    }

    /// <summary>
    /// The helper's answer to ExtractProducts for the shipped duct file, read as Eldeza.IfcImport.ExternalProcess reads it (see IfcExportTests.RunHelper).
    /// </summary>
    private async Task<IfcProjectDataTransferObject> ExtractProducts() => Assert.IsType<IfcProjectDataTransferObject>((await IfcExportTests.RunHelper(
        _dataFolder, "ExtractProducts", Path.Combine(AppContext.BaseDirectory, "TestFiles", "duct.ifc"), null)).Data);
}
