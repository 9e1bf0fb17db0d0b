/*
 * Writes a hand-made IFC file to a per-test temporary folder and has the external helper extract
 * its products into a transfer object. Only then does it start the application, open a project in
 * that same folder and create an empty destination product. It sends a create-product-from-IFC
 * command through the repository commands client and reads the result back. The destination must
 * hold one nested model, containing one building named Tower and two levels whose current-building
 * selection points at that building. Dispose removes the folder afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Functional;
using Eldeza.IfcImport.Primitives;
using Eldeza.Import.Commands;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The building and storeys of an IFC file imported into a project: the helper (Eldeza.IfcImportTool.Xbim5) reads the file, Eldeza.Import.Commands's import command
/// (as Eldeza.CadProjectDemo.Commands's CAD command sends it) goes through the command bus to Eldeza.Import.CommandHandlers's handler, and the model's building and levels
/// are read back from the project, each level on the building the file aggregates it in (Eldeza.IfcStructureBuilding's level-in-building
/// relations, set by Eldeza.Import.CommandHandlers's hierarchy updater).
/// </summary>
public sealed class ImportConstructionsTests : IDisposable
{
    /// <summary>
    /// A fresh GUID in "N" format (32 hex digits, no hyphens) gives each test instance its own
    /// folder, so repeated or parallel runs never share files.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_files_building_and_storeys_are_read_back_from_the_imported_model_each_level_on_its_building()
    {
        // File.WriteAllText does not create missing directories, so the folder must exist before
        // the IFC text is written.
        Directory.CreateDirectory(_dataFolder);
        var path = Path.Combine(_dataFolder, "tower.ifc");
        File.WriteAllText(path, TowerFile);
        // The helper reads the file from disk, so this call must follow the write.
        var dto = await ExtractProducts(path);
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<Eldeza.ModelsRepository.IConcurrentRepository>().Create(project);
        // Stays default unless the transaction's lambda runs; the assertion below fails the test
        // if the transaction does not succeed.
        ProductId destination = default;
        Assert.True(repository.TryExecuteTransaction(access => destination = access.NewProduct().Id,
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        // The command carries the path only as an IfcModelFilePath, so TryCreate must accept the
        // written path.
        Assert.True(IfcModelFilePath.TryCreate(path, out var file));
        // The import gets an empty string set and no product id in its parameters, and no
        // construction root source or product instance id.
        var command = new CreateProductFromIfcModelCommand(destination,
            new ImportIfcModelInfo(file, dto, new IfcImportParameters(ConstantSet<string>.Empty, Optional<ProductId>.None)),
            Optional<IfcModelConstructionRootSource>.None, Optional<ProductInstanceId>.None);

        // WaitAsync bounds the wait to 60 seconds and throws TimeoutException past it, so a stuck
        // command fails the test instead of hanging it.
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(command).WaitAsync(TimeSpan.FromSeconds(60));

        // On failure, the command's errors joined with "; " become the assertion message.
        Assert.True(result.TryGetFallibleCommandOutput(out var errors, out _), string.Join("; ", errors));
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(destination, out var destinationProduct));
        // Assert.Single both checks that the destination holds exactly one nested instance and
        // returns it; that instance's product is the imported model.
        var model = Assert.Single(destinationProduct.NestedInstances).Product;
        // The building is found by its IBuilding facade, and exactly one nested instance may carry
        // it.
        var building = Assert.Single(model.NestedInstances, instance => instance.TryGetPredefinedFacade<IBuilding>(out _));
        Assert.Equal("Tower", building.GetPredefinedFamilyOrThrow<IBuilding>().Facade().BuildingName);
        // ToList enumerates the level instances once, for both assertions below.
        var levels = model.NestedInstances.Where(instance => instance.TryGetPredefinedFacade<ILevel>(out _)).ToList();
        // The storeys share one component: each level keeps the number and name the file gives it.
        Assert.Equal(new[] { "L1 Level 1", "L2 Level 2" }, levels.Select(level => level.GetPredefinedFamilyOrThrow<ILevel>().Facade())
            .Select(level => $"{level.Label} {level.LevelName}").Order());
        // Both storeys are aggregated under #40 by #62, so every level must name that building's
        // family id.
        Assert.All(levels, level => Assert.Equal(building.GetPredefinedFamilyOrThrow<IBuilding>().Id.AsUntyped(),
            level.GetTransientFamilyEvenIfNotAttached<ICurrentBuildingSelection>().Facade().BuildingId));
    }

    /// <summary>
    /// A site holding the building "Tower" with two storeys; a duct stands on the upper one.
    /// </summary>
    private const string TowerFile = """
        ISO-10303-21;
        HEADER;
        FILE_DESCRIPTION(('ViewDefinition [CoordinationView]'),'2;1');
        FILE_NAME('tower.ifc','2026-01-01T00:00:00',('Eldeza tests'),('Eldeza'),'hand-written','hand-written','');
        FILE_SCHEMA(('IFC4'));
        ENDSEC;
        DATA;
        #1=IFCPROJECT('1YvctVUKr0kugbFTf53O9L',$,'Tower project',$,$,$,$,(#20),#10);
        #10=IFCUNITASSIGNMENT((#11));
        #11=IFCSIUNIT(*,.LENGTHUNIT.,.MILLI.,.METRE.);
        #20=IFCGEOMETRICREPRESENTATIONCONTEXT($,'Model',3,1.E-05,#21,$);
        #21=IFCAXIS2PLACEMENT3D(#22,$,$);
        #22=IFCCARTESIANPOINT((0.,0.,0.));
        #30=IFCSITE('3NpIbG9E5F8Rqxvn2pGyCr',$,'Site',$,$,#31,$,$,.ELEMENT.,$,$,$,$,$);
        #31=IFCLOCALPLACEMENT($,#21);
        #40=IFCBUILDING('2u3hy7Unz5cOMcGI2T9q9b',$,'Tower',$,$,#41,$,$,.ELEMENT.,$,$,$);
        #41=IFCLOCALPLACEMENT(#31,#21);
        #50=IFCBUILDINGSTOREY('1bYEGy6Tj3rQh3d1gIpSuT',$,'L1',$,$,#51,$,'Level 1',.ELEMENT.,0.);
        #51=IFCLOCALPLACEMENT(#41,#21);
        #55=IFCBUILDINGSTOREY('2bYEGy6Tj3rQh3d1gIpSuT',$,'L2',$,$,#56,$,'Level 2',.ELEMENT.,3000.);
        #56=IFCLOCALPLACEMENT(#41,#57);
        #57=IFCAXIS2PLACEMENT3D(#58,$,$);
        #58=IFCCARTESIANPOINT((0.,0.,3000.));
        #60=IFCRELAGGREGATES('4Q0nf4lLD1JRbN3WZ5bY0J',$,$,$,#1,(#30));
        #61=IFCRELAGGREGATES('4Q0nf4lLD1JRbN3WZ5bY0K',$,$,$,#30,(#40));
        #62=IFCRELAGGREGATES('4Q0nf4lLD1JRbN3WZ5bY0L',$,$,$,#40,(#50,#55));
        #70=IFCDUCTSEGMENT('2kTvXnbbzCWw8lcMd1dR4o',$,'Duct 1',$,$,#71,#80,$,$);
        #71=IFCLOCALPLACEMENT(#56,#21);
        #80=IFCPRODUCTDEFINITIONSHAPE($,$,(#81));
        #81=IFCSHAPEREPRESENTATION(#20,'Body','SweptSolid',(#82));
        #82=IFCEXTRUDEDAREASOLID(#83,$,#85,1500.);
        #83=IFCRECTANGLEPROFILEDEF(.AREA.,$,$,400.,200.);
        #85=IFCDIRECTION((0.,0.,1.));
        #90=IFCRELCONTAINEDINSPATIALSTRUCTURE('3EbqUOwgP5RhY9Jc7vYe0e',$,$,$,(#70),#55);
        ENDSEC;
        END-ISO-10303-21;
        """;

    /// <summary>
    /// The helper's answer to ExtractProducts for the file, read as Eldeza.IfcImport.ExternalProcess reads it (see IfcExportTests.RunHelper).
    /// </summary>
    private async Task<IfcProjectDataTransferObject> ExtractProducts(string path) =>
        Assert.IsType<IfcProjectDataTransferObject>((await IfcExportTests.RunHelper(_dataFolder, "ExtractProducts", path, null)).Data);

    /// <summary>
    /// The folder exists only if the test got as far as creating it.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
