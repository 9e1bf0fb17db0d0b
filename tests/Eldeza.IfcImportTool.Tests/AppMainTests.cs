/*
 * Runs the IFC import helper's entry point in-process for each command, with the test holding the
 * plug-in's end of a named pipe through HelperRun, and checks the IfcImportResult that comes back.
 * The extract tests read TestFiles/duct.ifc and check the geometry and the product tree. The save
 * test sends back what ExtractProducts produced and has it written to a temporary file. A missing
 * file and an unsupported schema come back as result codes rather than exceptions, and the last
 * test shows that the server side refuses an object type the helper never sends. All the tests
 * belong to the Helper runs collection.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using System.Runtime.Serialization;

namespace Eldeza.IfcImportTool.Tests;

/// <summary>
/// The helper's three commands and its error answers, each through AppMain.Main and the pipe.
/// </summary>
[Collection("Helper runs")]
public sealed class AppMainTests
{
    [Fact]
    public async Task ExtractModelGeometry_AnswersWithThePlacedColouredShells()
    {
        IfcImportResult result = await HelperRun.RunAndReadAsync("ExtractModelGeometry", HelperRun.TestFile("duct.ifc"));

        Assert.Equal(IfcDataExtractResult.Done, result.ImportIfcDataExtractResult);
        var view = Assert.IsType<TransformedGraphicViewDataTransferObject>(result.Data);
        TransformedShellEntityDataTransferObject shell = Assert.Single(view.Shells);
        // A 400 x 200 x 1500 mm box: 12 triangles, their corners laid out three per face.
        Assert.Equal(36, shell.Shell.Mesh.Vertices.Count);
        // A minimum x of -200 for a 400 mm wide box puts the box centred on x, and a maximum z of
        // 1500 is its 1500 mm length.
        Assert.Equal(-200, shell.Shell.Mesh.Vertices.Min(v => v.X));
        Assert.Equal(1500, shell.Shell.Mesh.Vertices.Max(v => v.Z));
        // Placed on storey L1 (z 3000) at 1000, 2000, in millimetres.
        Assert.Equal(new Position3DDataTransferObject(1000, 2000, 3000), shell.Transformation.Position);
        // Red, green, blue and alpha on a 0 to 255 scale: opaque pure red.
        Assert.Equal((255, 0, 0, 255), (shell.Shell.Color.Red, shell.Shell.Color.Green, shell.Shell.Color.Blue, shell.Shell.Color.Alpha));
    }

    [Fact]
    public async Task ExtractProducts_AnswersWithTheObjectsTheirPropertiesAndRelations()
    {
        IfcImportResult result = await HelperRun.RunAndReadAsync("ExtractProducts", HelperRun.TestFile("duct.ifc"));

        Assert.Equal(IfcDataExtractResult.Done, result.ImportIfcDataExtractResult);
        var project = Assert.IsType<IfcProjectDataTransferObject>(result.Data);
        Assert.Equal("0YvctVUKr0kugbFTf53O9L", project.IfcProjectGuid.Value);
        Assert.Equal(IfcVersion.Ifc4, project.IfcVersion);
        var names = project.ObjectInstances.Select(o => o.IfcObjectClass.Name).ToList();
        int duct = names.IndexOf("IfcDuctSegment");
        int storey = names.IndexOf("IfcBuildingStorey");
        // ContainedInRelations is indexed by object position and holds the position of the
        // container, so the duct's entry must equal the storey's index.
        Assert.Equal(storey, project.ContainedInRelations[duct]);
        ObjectInstanceDataTransferObject ductObject = project.ObjectInstances[duct];
        Assert.Equal("Duct 1", ductObject.InstanceName);
        PropertySetDataTransferObject propertySet = Assert.Single(ductObject.PropertySets, s => s.Name == "Pset_Test");
        // Properties must keep their order, Reference first and then Width.
        Assert.Equal(new[] { "Reference", "Width" }, propertySet.Properties.Select(p => p.Name));
        Assert.Equal("IfcLabel", propertySet.Properties[0].IfcDataTypeName);
        Assert.Equal("Level 1", project.ObjectInstances[storey].Level!.Name);
    }

    [Fact]
    public async Task SaveProducts_WritesTheReceivedProjectAndAnswersDone()
    {
        IfcImportResult extracted = await HelperRun.RunAndReadAsync("ExtractProducts", HelperRun.TestFile("duct.ifc"));
        string target = Path.Combine(Path.GetTempPath(), $"eldeza-{Guid.NewGuid():N}.ifc");
        try
        {
            // The project just extracted is sent to the helper as the data to save; the helper
            // must answer Done with true as its data.
            IfcImportResult result = await HelperRun.RunWriteAndReadAsync("SaveProducts", target, extracted.Data!);

            Assert.Equal(IfcDataExtractResult.Done, result.ImportIfcDataExtractResult);
            Assert.Equal(true, result.Data);
            string written = File.ReadAllText(target);
            // The written file is STEP text, so the checks look for the schema header, the duct
            // entity and the property values by their text.
            Assert.Contains("FILE_SCHEMA(('IFC4'))", written);
            Assert.Contains("IFCDUCTSEGMENT('1kTvXnbbzCWw8lcMd1dR4o'", written);
            Assert.Contains("IFCPROPERTYSINGLEVALUE('Reference'", written);
        }
        finally
        {
            File.Delete(target);
        }
    }

    [Fact]
    public async Task MissingFile_IsAnsweredWithAnErrorResult()
    {
        string missing = Path.Combine(Path.GetTempPath(), $"eldeza-missing-{Guid.NewGuid():N}.ifc");

        IfcImportResult result = await HelperRun.RunAndReadAsync("ExtractModelGeometry", missing);

        Assert.Equal(IfcDataExtractResult.Exception, result.ImportIfcDataExtractResult);
        // The file error travels back inside the result, with additional information, instead of
        // ending the helper with an exception.
        Assert.IsType<FileNotFoundException>(result.Exception);
        Assert.NotNull(result.ExceptionAdditionalInformation);
        Assert.Null(result.Data);
    }

    [Fact]
    public async Task UnsupportedSchema_IsAnsweredAsUnsupported()
    {
        IfcImportResult result = await HelperRun.RunAndReadAsync("ExtractProducts", HelperRun.TestFile("ifc4x3.ifc"));

        Assert.Equal(IfcDataExtractResult.Unsupported, result.ImportIfcDataExtractResult);
        Assert.Null(result.Data);
    }

    [Fact]
    public async Task AnAnswerOfATypeTheHelperDoesNotSend_IsRefused()
    {
        var pipeName = new PipeName(Guid.NewGuid().ToString("N"));
        using var cancellation = new CancellationTokenSource(TimeSpan.FromSeconds(60));

        Task<object?> answer = new ServerDataTransferThroughPipe().ReadDataAsync(pipeName, cancellation.Token);
        // The writing side sends a Version, a type the reading side refuses while deserializing,
        // so awaiting the read throws a SerializationException.
        await new ClientDataTransferThroughPipe().WriteDataAsync(pipeName, new Version(1, 2), cancellation.Token);

        await Assert.ThrowsAsync<SerializationException>(() => answer);
    }
}
