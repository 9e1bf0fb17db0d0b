/*
 * Integration tests that start an application, open a project in a temporary data folder and write
 * products through the repository in transactions. They then send graphics commands through the
 * project's command client, wait at most 60 seconds for each, and read the repository or the
 * command output back to check what the handlers did. Every test builds its products through
 * NewProduct, which runs one AddingProduct transaction, and builds its meshes from Triangle and
 * Point. The folder in _dataFolder is removed in Dispose once the test has run.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CommonValueObjects;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Functional;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcMapping;
using Eldeza.Import.Commands;
using Eldeza.Mesh;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Import.CommandHandlers's graphics handlers, as the opened project's command bus answers 208's commands: meshes added to a product and
/// handed on for export, static graphics compressed and replaced, a parametric graphic's sketches asked for.
/// </summary>
public sealed class IfcGraphicsHandlersTests : IDisposable
{
    private static readonly Color Red = Color.FromSRgb(255, 0, 0, 255);
    /// <summary>
    /// Blue is the colour a graphic is given or keeps through a command, while Red marks the colour
    /// it had before, so asserting Blue afterwards shows which colour the handler stored.
    /// </summary>
    private static readonly Color Blue = Color.FromSRgb(0, 0, 255, 255);
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so each test gets its own folder;
    /// the "N" format writes the GUID as 32 hex digits with no hyphens.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_mesh_added_to_a_product_is_handed_on_for_export_as_its_objects_shell()
    {
        using var application = new StartedApplication(_dataFolder);
        // Declared after the application, the project is disposed first, since using declarations
        // are disposed in reverse order at the end of the method.
        await using var project = await application.OpenProject(_dataFolder);
        // The repository and the command client come from the same project lifetime, so what a
        // command writes is what the repository reads back afterwards.
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // The meshes go to a product placed in the exported one: the export merges a graphic into its parent's object.
        ProductId product = default;
        // The product NewProduct returns is the one exported; the callback makes a second product
        // with the space graphic family, places it in the first by one instance, and copies its id
        // out, so product stays default until the transaction has run.
        var exportedProduct = NewProduct(repository, (access, owner) =>
        {
            var placed = access.NewProduct();
            placed.AddFamilyOrThrow<ISpaceGraphicModel>();
            owner.NewProductInstance(placed);
            product = placed.Id;
        });
        // One shell: the triangle with legs of 1 metre, in red, under the identity matrix, so its
        // vertices are stored unmoved.
        var view = new TransformedGraphicView(new[] { new TransformedShellEntity(new ShellEntity(Triangle(1), Red), TransformationMatrix.Identity) });

        // The mesh goes to the placed product's model with no parametric models, and the add is
        // awaited before the export is sent, so the export sees the added graphic.
        var added = await client.ExecuteCommandAsync(new AddTransformedMeshesCommand(product.ModelId, view,
            Array.Empty<AddTransformedMeshesCommand.ParametricModel>())).WaitAsync(TimeSpan.FromSeconds(60));
        var exported = await client.ExecuteCommandAsync(new ExportProductToIfcCommand(exportedProduct.ModelId,
            new IfcExportParameters(IfcVersion.Ifc4, ConstantSet<InstanceId>.Empty, ConstantSet<InstanceId>.Empty, Optional<IfcExportProfileSelection>.None),
            new IfcExportProgress())).WaitAsync(TimeSpan.FromSeconds(60));

        // The joined error text is only shown as the assertion's message when the command fails.
        Assert.True(added.TryGetFallibleCommandOutput(out var errors, out _), string.Join("; ", errors));
        using (var read = repository.ReadConnection(false))
        {
            // The mesh is a graphic product of its own, compressed, placed in the product by one instance.
            Assert.True(read.TryGetProduct(product, out var target));
            // Assert.Single fails the test unless the product holds exactly one nested instance.
            var graphic = Assert.Single(target.NestedInstances).Product;
            Assert.True(graphic.TryGetPredefinedFacade<IStaticGraphicCompressible>(out var compressed));
            // Reading CompressedMesh.Mesh gives the stored mesh back, so its vertices can be
            // compared with a freshly built Triangle(1).
            Assert.Equal(Triangle(1).Vertices, compressed.CompressedMesh.Mesh.Vertices);
        }

        Assert.True(exported.TryGetFallibleCommandOutput(out errors, out var ifcProject), string.Join("; ", errors));
        // The shells of all exported objects are gathered, so exactly one shell in the whole
        // export is expected.
        var shell = Assert.Single(ifcProject.ObjectInstances.SelectMany(instance => instance.Shells));
        // Three vertices, the triangle's corners at (0,0), (1,0) and (0,1).
        Assert.Equal(3, shell.Shell.Mesh.Vertices.Count);
    }

    [Fact]
    public async Task Compressing_all_graphics_turns_a_static_graphic_into_a_compressible_one_with_its_mesh_and_colour()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The product starts as a plain static graphic: Triangle(2)'s vertices and faces, set one
        // property at a time, and the colour Blue.
        var product = NewProduct(repository, (_, product) => product.AddFamilyOrThrow<IStaticGraphic>().EditableFacade()
            .SetProperty(graphic => graphic.Vertices, Triangle(2).Vertices)
            .SetProperty(graphic => graphic.Faces, Triangle(2).Faces)
            .SetProperty(graphic => graphic.Color, Blue));

        // The command names no product, so the handler looks through the project's graphics for
        // ones to compress.
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new CompressAllGraphicsCommand()).WaitAsync(TimeSpan.FromSeconds(60));

        Assert.True(result.TryGetOutput(out _));
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(product, out var compressedProduct));
        // After compression the product no longer has the static graphic family, only the
        // compressible one.
        Assert.False(compressedProduct.TryGetPredefinedFacade<IStaticGraphic>(out _));
        Assert.True(compressedProduct.TryGetPredefinedFacade<IStaticGraphicCompressible>(out var compressed));
        Assert.Equal(Triangle(2).Vertices, compressed.CompressedMesh.Mesh.Vertices);
        Assert.Equal(Triangle(2).Faces, compressed.CompressedMesh.Mesh.Faces);
        Assert.Equal(Blue, compressed.Color);
    }

    [Fact]
    public async Task An_imported_mesh_replaces_the_compressible_graphic_of_the_instances_product()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductInstanceId instance = default;
        NewProduct(repository, (access, owner) =>
        {
            var graphic = access.NewProduct();
            // The graphic starts compressed with Triangle(1) in red, so finding Triangle(3) and
            // Blue afterwards shows that both the mesh and the colour were replaced.
            graphic.AddFamilyOrThrow<IStaticGraphicCompressible>().EditableFacade()
                .SetProperty(facade => facade.CompressedMesh, MeshCompression.MeshCompressor.ToCompressedMesh(Triangle(1)))
                .SetProperty(facade => facade.Color, Red);
            instance = owner.NewProductInstance(graphic).Id;
        });

        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new ReplaceGraphicWithImportedCommand(Triangle(3), Blue, instance)).WaitAsync(TimeSpan.FromSeconds(60));

        Assert.True(result.TryGetOutput(out _));
        using var read = repository.ReadConnection(false);
        // The graphic is reached through the instance, as the command was;
        // GetPredefinedFamilyOrThrow throws, failing the test, if the product lost its
        // compressible family.
        Assert.True(read.TryGetProductInstance(instance, out var replaced));
        var compressed = replaced.Product.GetPredefinedFamilyOrThrow<IStaticGraphicCompressible>().Facade();
        Assert.Equal(Triangle(3).Vertices, compressed.CompressedMesh.Mesh.Vertices);
        Assert.Equal(Blue, compressed.Color);
    }

    [Fact]
    public async Task A_replaced_parametric_graphic_takes_the_new_data_and_a_family_for_each_variable_set_by_value()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var product = NewProduct(repository, (_, product) => product.AddFamilyOrThrow<IParametricGraphic>().EditableFacade()
            .SetProperty(graphic => graphic.Data, new byte[] { 1 }));
        // Width is given as the text "2,5" with the value 2.5; Height is given by the expression
        // "Width * 2" with the value 5.
        var variables = ConstantList.Create(new ParametricGraphicVariable("Width", "", "2,5", 2.5),
            new ParametricGraphicVariable("Height", "", "Width * 2", 5));

        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new ReplaceParametricGraphicCommand(product.ModelId, new byte[] { 7, 8 }, variables)).WaitAsync(TimeSpan.FromSeconds(60));

        Assert.True(result.TryGetOutput(out _));
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(product, out var replaced));
        // Data starts as { 1 } and must now hold the command's { 7, 8 }.
        Assert.Equal(new byte[] { 7, 8 }, replaced.GetPredefinedFamilyOrThrow<IParametricGraphic>().Facade().Data);
        // The variable set by a number gets its family (named like the graphic's, one property) holding the value; the one set
        // by a function gets none.
        var property = Assert.Single(replaced.AsFamilyComposition().Families
            .Where(family => family.FamilyDescription.Name == Eldeza.ModelsRepository.BasicData.Resources.Strings.ParametricGraphic)
            .Select(family => family.GetProperties().ToList()).Where(properties => properties.Count == 1)).Single();
        Assert.Equal("Width", property.PropertyDescription.Name);
        // Evaluating the family's one property gives the number set for Width, 2.5.
        Assert.Equal(2.5, property.Evaluate().Value);
    }

    [Fact]
    public async Task The_sketches_of_an_instance_with_no_parametric_graphic_are_refused_as_not_found()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductInstanceId plain = default;
        // The instance's product is made with no families at all, so it has no parametric graphic
        // for the command to read sketches from.
        NewProduct(repository, (access, owner) => plain = owner.NewProductInstance(access.NewProduct()).Id);

        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new GetConnectionPointSketchesFromParametricGraphicCommand(plain)).WaitAsync(TimeSpan.FromSeconds(60));

        // The command must fail with exactly one error, the not-found resource string.
        Assert.False(result.TryGetFallibleCommandOutput(out var errors, out _));
        Assert.Equal(Eldeza.Editor.Basic.Reactors.Resources.Strings.SourceParametricGraphicNotFound, Assert.Single(errors));
    }

    public void Dispose()
    {
        // The folder is only deleted when it exists.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A triangle in the plane z = 0 whose legs are <paramref name="size"/> metres long.
    /// </summary>
    private static Mesh.Mesh Triangle(double size) => new(
        new[] { Position3D.Zero, Point(size, 0), Point(0, size) },
        new[] { 0, 1, 2 });

    /// <summary>
    /// Each coordinate is turned into metres; z is always 0, so every mesh built here is flat.
    /// </summary>
    private static Position3D Point(double x, double y) =>
        new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(0));

    /// <summary>
    /// Runs fill inside the transaction right after making the product, so fill can add families
    /// and nested instances, then gives back the new product's id; the assertion fails the test if
    /// the transaction was not executed.
    /// </summary>
    private static ProductId NewProduct(IConcurrentRepository repository, Action<RepositoryWriteAccess, IProduct> fill)
    {
        ProductId id = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            fill(access, product);
            id = product.Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        return id;
    }

    /// <summary>
    /// The export's progress, as the CAD command's reporter takes it: nothing to show here.
    /// </summary>
    private sealed class IfcExportProgress : IIfcExportProgressReporter
    {
        /// <summary>
        /// Only checks that the reported count of top-level instances is not negative.
        /// </summary>
        public void OnExportStarted(int totalTopLevelInstanceCount) => Assert.True(totalTopLevelInstanceCount >= 0);

        /// <summary>
        /// Each processed instance must be reported with a name.
        /// </summary>
        public void OnTopLevelInstanceProcessed(string instanceName) => Assert.NotNull(instanceName);

        /// <summary>
        /// There is nothing to release, so Dispose only suppresses finalization.
        /// </summary>
        public void Dispose() => GC.SuppressFinalize(this);
    }
}
