/*
 * Exports an open project's products to IFC and checks the result at several levels. The first
 * test exports through the command bus, then runs the helper process twice through RunHelper:
 * SaveProducts receives the exported data over a named pipe and writes the file, and
 * ExtractProducts reads it back. Another test inspects the exported objects in memory. The rest
 * exercise single builder pieces: the Name setter, the string truncator, the property set merger
 * and the default mapping policy. Each instance works in its own temporary folder, which Dispose
 * deletes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Constructions.Commands;
using Eldeza.Container.Implementation;
using Eldeza.Import.CommandHandlers;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass;
using Eldeza.Import.Commands;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Functional;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Import.CommandHandlers's IFC export: an open project's products handed on by the export command (Eldeza.Import.Commands's, as Eldeza.CadProjectDemo.Commands's CAD command sends it),
/// written to a file by the IFC helper (Eldeza.IfcImportTool.Xbim5) started as Eldeza.IfcImport.ExternalProcess starts it, and the file read back by the helper; then the
/// rules of the family builders the export rests on.
/// </summary>
public sealed class IfcExportTests : IDisposable
{
    /// <summary>
    /// A fresh Guid per instance keeps each test's files apart; the IFC file written below lands
    /// here too.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_open_project_s_duct_on_its_level_is_written_by_the_helper_and_read_back_from_the_file()
    {
        using var application = new StartedApplication(_dataFolder);
        // The user's mapping file gives the products of the "Ducts" family the IFC class of a duct segment.
        var userFolder = new Factory<Eldeza.Application.IApplicationInformation>().Create(application.Lifetime).LocalAppDataFolder;
        // The mapping file goes into the application's local app data folder, written before the
        // project is opened and exported.
        Directory.CreateDirectory(userFolder);
        File.WriteAllText(Path.Combine(userFolder, "ifcMap.json"), """
            {"Mappings":{"IfcDuctSegment":[[{"FamilyName":"Ducts"}]]}}
            """);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // Set inside the transaction below; it stays default until that lambda runs.
        ProductId model = default;
        // The model's level: a level construction as its root.
        var level = Output(await client.ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Ground floor", "1")));
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // The model is a bare product with a space graphic family, created in its own
            // transaction so its id exists for the root command below.
            var modelProduct = access.NewProduct();
            modelProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            model = modelProduct.Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        // The level becomes the model's root construction under an identity transform; root is the
        // id the duct is bound to.
        var root = Output(await client.ExecuteCommandAsync(new InsertRootConstructionCommand(model.ModelId, level, TransformationMatrix.Identity)));
        // The duct, bound to the level.
        ProductInstanceId duct = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // The custom family's name matches the mapping file's FamilyName, which is what maps
            // the duct to IfcDuctSegment.
            var ducts = access.NewCustomFamilyDescription("Ducts");
            var ductProduct = access.NewProduct();
            ductProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            ductProduct.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Supply duct");
            Assert.True(ductProduct.TryAddFamily(ducts.AsReadOnly(), out _));
            Assert.True(access.TryGetProduct(model.ModelId, out var modelProduct));
            var instance = modelProduct.NewProductInstance(ductProduct);
            // The binding family is taken transiently and its ConstructionId set to the root,
            // tying the duct to the level.
            instance.GetTransientFamilyEvenIfNotAttached<IConstructionBinding>().EditableFacade().SetProperty(binding => binding.ConstructionId, root);
            duct = instance.Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));

        // Empty instance sets and no profile; the 60 s limit bounds the export.
        var exported = Output(await client.ExecuteCommandAsync(new ExportProductToIfcCommand(model.ModelId,
            new IfcExportParameters(IfcVersion.Ifc4, ConstantSet<InstanceId>.Empty, ConstantSet<InstanceId>.Empty, Optional<IfcExportProfileSelection>.None),
            new ExportProgress())).WaitAsync(TimeSpan.FromSeconds(60)));
        var file = Path.Combine(_dataFolder, "model.ifc");
        // The save run hands the exported data over the pipe; the read run sends nothing and only
        // takes the helper's answer.
        var saved = await RunHelper(_dataFolder, "SaveProducts", file, exported);
        var read = await RunHelper(_dataFolder, "ExtractProducts", file, null);

        Assert.Equal(IfcDataExtractResult.Done, saved.ImportIfcDataExtractResult);
        var answer = Assert.IsType<IfcProjectDataTransferObject>(read.Data);
        var objects = answer.ObjectInstances.ToList();
        // Lists every object read, so a failed check shows what the file held.
        var described = string.Join(" | ", objects.Select(o => $"{o.IfcObjectClass.Name} {o.InstanceName} {o.Level?.Label}"));
        var ductIndex = objects.FindIndex(o => o.IfcObjectClass.Name == "IfcDuctSegment");
        var storeyIndex = objects.FindIndex(o => o.IfcObjectClass.Name == "IfcBuildingStorey");
        Assert.True(ductIndex >= 0 && storeyIndex >= 0, described);
        // The duct keeps its product's name and its id; it stands in the storey its level construction was written as.
        Assert.Equal("Supply duct", objects[ductIndex].InstanceName);
        // The global id is derived from the duct's instance id, so the round trip must keep it.
        Assert.Equal(IfcGuid.CreateFromInstanceId(duct).ToBase64String(), objects[ductIndex].IfcGlobalId.ToString());
        // ContainedInRelations is indexed like ObjectInstances; the duct's entry holds the
        // storey's index.
        Assert.Equal(storeyIndex, answer.ContainedInRelations[ductIndex]);
        // Only containment of the level's name is required of the label.
        Assert.Contains("Ground floor", objects[storeyIndex].Level!.Label);
    }

    [Fact]
    public async Task Without_a_profile_every_family_s_properties_go_under_the_mapping_file_s_names_and_the_placement_families_stay_out()
    {
        using var application = new StartedApplication(_dataFolder);
        var userFolder = new Factory<Eldeza.Application.IApplicationInformation>().Create(application.Lifetime).LocalAppDataFolder;
        Directory.CreateDirectory(userFolder);
        // The mapping sends the Ducts family's Mark property to property Reference in set
        // Pset_Eldeza.
        File.WriteAllText(Path.Combine(userFolder, "ifcMap.json"), """
            {"Mappings":{"IfcDuctSegment":[[{"FamilyName":"Ducts","PropertiesMappings":{"Mark":{"PropertySet":"Pset_Eldeza","Property":"Reference"}}}]]}}
            """);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The string type's definition id, used for both custom properties.
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(string)).TypeDefinitionId;
        ProductId model = default;
        ProductInstanceId duct = default;
        // Unlike the first test, the duct has no construction binding here; it is only nested in
        // the model.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var ducts = access.NewCustomFamilyDescription("Ducts");
            var mark = ducts.AddPropertyDescription("Mark", text).PropertyId;
            var note = ducts.AddPropertyDescription("Note", text).PropertyId;
            var modelProduct = access.NewProduct();
            modelProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            var ductProduct = access.NewProduct();
            ductProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            ductProduct.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Supply duct");
            Assert.True(ductProduct.TryAddFamily(ducts.AsReadOnly(), out var family));
            family.GetProperty(mark).SetUntypedValue("D-1");
            family.GetProperty(note).SetUntypedValue("Insulated");
            model = modelProduct.Id;
            duct = modelProduct.NewProductInstance(ductProduct).Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        // The space graphic family's property names; none may show up among the exported
        // properties.
        var placement = new Factory<IConcurrentFamilyFacadeSchema>().Create(project).GetPredefinedFamilyDescription(typeof(ISpaceGraphicModel))!
            .Properties.Select(property => property.Name).ToList();

        var exported = Output(await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(new ExportProductToIfcCommand(
            model.ModelId, new IfcExportParameters(IfcVersion.Ifc4, ConstantSet<InstanceId>.Empty, ConstantSet<InstanceId>.Empty,
                Optional<IfcExportProfileSelection>.None), new ExportProgress())).WaitAsync(TimeSpan.FromSeconds(60)));

        // The duct's object is found by the global id derived from its instance id.
        var ductObject = Assert.Single(exported.ObjectInstances, o => o.IfcGlobalId.ToString() == IfcGuid.CreateFromInstanceId(duct).ToBase64String());
        // Properties from the object's own sets and, when it has a type, the type's sets,
        // flattened to (set, name, value).
        var properties = ductObject.PropertySets.Concat(ductObject.ObjectType?.PropertySets ?? [])
            .SelectMany(set => set.Properties.Select(property => (Set: set.Name, property.Name, Value: property.DtoValue))).ToList();
        var described = string.Join(", ", properties);
        Assert.Equal(("IfcDuctSegment", "Supply duct"), (ductObject.IfcObjectClass.Name, ductObject.InstanceName));
        // The mapped property under the file's set and name (once), the other one under its own name.
        Assert.Single(properties, property => property is { Set: "Pset_Eldeza", Name: "Reference" } && Equals(property.Value, "D-1"));
        Assert.DoesNotContain(properties, property => property.Name == "Mark");
        Assert.Contains(properties, property => property.Name == "Note" && Equals(property.Value, "Insulated"));
        Assert.DoesNotContain(properties, property => placement.Contains(property.Name));
        // Keeps the placement check above from passing on an empty list.
        Assert.NotEmpty(placement);
        Assert.True(properties.Count > 0, described);
    }

    [Fact]
    public async Task The_ifc_name_a_profile_gives_fills_each_object_s_first_empty_slots_and_is_evaluated_once_and_only_for_one()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The Name setter as the family building provider makes it: the registered sub-setters of the property, together.
        var name = new BuiltInIfcPropertySetter(new Factory<IReadOnlyList<IBuiltInIfcPropertySubSetter>>().Create(project)
            .Where(subSetter => subSetter.PropertyName.Equals(IfcStandardNames.Name)).ToConstantList());
        // Counts how many value factories the setter actually calls.
        var evaluated = 0;
        // Wraps a string in a factory that bumps the counter on each call.
        Func<object> Value(string value) => () =>
        {
            evaluated++;
            return value;
        };
        var duct = ObjectInstanceDataTransferObjectBuilder.Initialize(new StringIfcGuid("duct"), new IfcObjectClass("IfcDuctSegment"));
        var room = ObjectInstanceDataTransferObjectBuilder.Initialize(new StringIfcGuid("room"), IfcStandardNames.IfcSpace);
        // The storey starts with label "1" already set.
        var storey = ObjectInstanceDataTransferObjectBuilder.InitializeStorey(new StringIfcGuid("storey"), "1");

        name.SetProperty(duct, Value("Supply duct"));
        name.SetProperty(room, Value("101"));
        name.SetProperty(storey, Value("Ground floor"));
        // Each object's name slot was empty, so each factory ran once: 3 in total.
        Assert.Equal(3, evaluated);
        name.SetProperty(duct, Value("Other"));
        name.SetProperty(room, Value("Other"));

        // Setting again on named objects calls no factory: the count stays 3 and the first names
        // remain.
        Assert.Equal(3, evaluated);
        Assert.Equal("Supply duct", duct.InstanceName);
        // A room's name is its number too; a storey's label set before stays, its name is the object's.
        Assert.Equal(("101", "101"), (room.InstanceName, room.Room!.Number));
        Assert.Equal(("1", "Ground floor"), (storey.Level!.Label, storey.InstanceName));
    }

    [Fact]
    public void Only_labels_and_identifiers_longer_than_ifc_allows_are_clipped_and_never_inside_a_surrogate_pair()
    {
        var text = new IfcTypeInfo("IfcText");
        // 300 characters exceeds the 255 the label check below accepts.
        var tooLong = new string('a', 300);
        // 254 'a's, then a two-unit surrogate pair at indices 254 and 255, then "bc": 258 units. A
        // cut at 255 would split the pair.
        var pairAtTheLimit = new string('a', 254) + "\U0001F600" + "bc";

        Assert.True(IfcStringValueTruncator.TruncateIfTooLong(IfcStandardNames.IfcLabel, tooLong, out var label));
        Assert.True(IfcStringValueTruncator.TruncateIfTooLong(IfcStandardNames.IfcIdentifier, pairAtTheLimit, out var identifier));
        // IfcText is not clipped even at 300 characters.
        Assert.False(IfcStringValueTruncator.TruncateIfTooLong(text, tooLong, out _));
        // Exactly 255 characters is not clipped.
        Assert.False(IfcStringValueTruncator.TruncateIfTooLong(IfcStandardNames.IfcLabel, new string('a', 255), out _));

        Assert.Equal(255, label.Length);
        // The whole pair is dropped rather than split, leaving the 254 'a's.
        Assert.Equal(new string('a', 254), identifier);
    }

    [Fact]
    public void A_type_property_set_named_twice_merges_into_one_set_with_the_last_value()
    {
        var id = new Eldeza.ModelsRepository.DataProvider.TypesConverters.DtoTypeDefinitionId();
        var first = new PropertySetDataTransferObject(new[] { new PropertyDataTransferObject("Mark", "A", id) }, "Pset_Test");
        var second = new PropertySetDataTransferObject(new[] { new PropertyDataTransferObject("Mark", "B", id) }, "Pset_Test");

        // Two sets with the same name, each holding Mark, merged with no type sets, give one set.
        var merged = Assert.Single(PropertySetsMerger.Merge(new[] { first, second }, Array.Empty<PropertySetDataTransferObject>()));

        // The single Mark keeps the later value, "B".
        Assert.Equal("B", Assert.Single(merged.Properties).DtoValue);
    }

    [Fact]
    public async Task The_default_mapping_leaves_out_placement_families_whole_and_the_system_selection_s_system_alone()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
        var fields = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project);
        // The default policy is built from the family schema and the field id provider.
        var policy = IfcDefaultPropertyMappingPolicyConfiguration.Create(schema, fields);
        var systemId = fields.FromPredefinedFacade<ICurrentSystemSelection, RepositoryObjectId>(selection => selection.SystemId);

        // The placement family's Transformation field is refused.
        Assert.False(policy.AllowsMapping(new FamilyFieldId(schema.GetPredefinedFamilyDescriptionId<ISpaceGraphicModel>(),
            fields.FromPredefinedFacade<ISpaceGraphicModel, TransformationMatrix>(model => model.Transformation))));
        // The system selection's SystemId is refused in that family.
        Assert.False(policy.AllowsMapping(new FamilyFieldId(schema.GetPredefinedFamilyDescriptionId<ICurrentSystemSelection>(), systemId)));
        // An ordinary field such as the product's Name is allowed.
        Assert.True(policy.AllowsMapping(new FamilyFieldId(schema.GetPredefinedFamilyDescriptionId<IProductName>(),
            fields.FromPredefinedFacade<IProductName, string>(product => product.Name))));
        // A field is left out in its own family only.
        Assert.True(policy.AllowsMapping(new FamilyFieldId(schema.GetPredefinedFamilyDescriptionId<IProductName>(), systemId)));
    }

    public void Dispose()
    {
        // The delete runs only when the folder was created.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Runs the helper with Eldeza.IfcImport.ExternalProcess's arguments (-f file -p pipe -c command) while the plug-in's side of the pipe writes the
    /// data (SaveProducts) and reads the answer, as Eldeza.IfcImport.ExternalProcess's RunTaskAndWriteData and RunTaskAndReadData do. The helper is a
    /// Windows program: here it runs on the base runtime alone (the paths it takes touch no WinForms type), with the
    /// ASP.NET Core framework beside it: this test assembly references that framework (the bug tracker's stand-in), so the
    /// libraries it holds (Microsoft.Extensions.ObjectPool) are not copied beside the helper. It is ended if it outlives
    /// the exchange.
    /// </summary>
    internal static async Task<IfcImportResult> RunHelper(string dataFolder, string command, string file, object? data)
    {
        // Created for callers whose folder may not exist yet, since the runtime config is written
        // into it.
        Directory.CreateDirectory(dataFolder);
        var runtimeConfig = Path.Combine(dataFolder, "helper.runtimeconfig.json");
        // dotnet exec uses this config instead of the helper's own, running it on both listed
        // frameworks with BinaryFormatter serialization switched on for that process.
        File.WriteAllText(runtimeConfig, """
            {"runtimeOptions":{"tfm":"net10.0","frameworks":[{"name":"Microsoft.NETCore.App","version":"10.0.0"},{"name":"Microsoft.AspNetCore.App","version":"10.0.0"}],
             "configProperties":{"System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization":true}}}
            """);
        // A new pipe name per run keeps concurrent runs from meeting on one pipe.
        var pipeName = new PipeName(Guid.NewGuid().ToString("N"));
        // One 60 s token bounds the write, the read and the wait for exit.
        using var cancellation = new CancellationTokenSource(TimeSpan.FromSeconds(60));
        var server = new ServerDataTransferThroughPipe();
        // Both pipe operations start before the process, so the server side is already waiting
        // when the helper connects; without data, the write is an already-completed true.
        var write = data is null ? Task.FromResult(true) : server.WriteDataAsync(pipeName, data, cancellation.Token);
        var answer = server.ReadDataAsync(pipeName, cancellation.Token);
        // DOTNET_HOST_PATH names the running dotnet when the test host sets it; otherwise dotnet
        // is looked up on PATH.
        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { UseShellExecute = false };
        foreach (var argument in new[] { "exec", "--runtimeconfig", runtimeConfig, Path.Combine(AppContext.BaseDirectory, "Eldeza.IfcImportTool.Xbim5.dll"),
                     "-f", file, "-p", pipeName.BaseName, "-c", command })
        {
            // ArgumentList passes each argument on its own, so paths with spaces survive.
            start.ArgumentList.Add(argument);
        }

        using var helper = Process.Start(start)!;
        try
        {
            // Order matters: the data must be written, the answer read, then the exit awaited and
            // its code required to be 0.
            Assert.True(await write);
            var result = Assert.IsType<IfcImportResult>(await answer);
            await helper.WaitForExitAsync(cancellation.Token);
            Assert.Equal(0, helper.ExitCode);
            return result;
        }
        finally
        {
            // Reached after a failed assertion or a cancelled wait; the helper and its child
            // processes are killed.
            if (!helper.HasExited)
            {
                helper.Kill(true);
            }
        }
    }

    /// <summary>
    /// The export's progress, as the CAD command's reporter takes it: nothing to show here.
    /// </summary>
    private sealed class ExportProgress : IIfcExportProgressReporter
    {
        /// <summary>
        /// The total count is not used here.
        /// </summary>
        public void OnExportStarted(int totalTopLevelInstanceCount)
        {
        }

        /// <summary>
        /// Every processed top-level instance must come with a name.
        /// </summary>
        public void OnTopLevelInstanceProcessed(string instanceName) => Assert.NotNull(instanceName);

        public void Dispose()
        {
        }
    }
}
