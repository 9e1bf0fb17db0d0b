/*
 * Tests for the graphics commands on the host's command table in a project opened in a fresh data
 * folder. The compression test stores a static graphic holding a one-triangle mesh, types the
 * compression command on a plain drawing, and polls the repository for up to 60 s until the
 * product carries a compressible graphic. It then checks that the static facade is gone and that
 * the vertices survived. The conversion test only checks that the command exists in the group with
 * its resource description.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.CadInterop.Commands;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using DemoStrings = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's project commands on the project's graphics, typed on the host's command table (Eldeza.CadCommands.Implementation's mapper) with a project
/// open: the compression of all static graphics, answered by Eldeza.Import.CommandHandlers's handler, and the conversion to the new graphics,
/// the command Eldeza.ProjectErrorsNotification's outdated meshes notice names.
/// </summary>
public sealed class CadProjectDemoGraphicsCommandsTests : IDisposable
{
    private const string Group = "ELDEZA_COMMON";

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Compressing_the_graphics_from_the_command_table_turns_a_static_graphic_into_a_compressible_one()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // One triangle, its vertices at (0, 0), (2, 0) and (0, 2) m, with one face indexing them
        // 0, 1, 2.
        var triangle = new Mesh.Mesh(new[] { Point(0, 0), Point(2, 0), Point(0, 2) }, new[] { 0, 1, 2 });
        ProductId product = default;
        // A product whose only family is the static graphic with that mesh; its id leaves the
        // lambda through product.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var graphic = access.NewProduct();
            graphic.AddFamilyOrThrow<IStaticGraphic>().EditableFacade()
                .SetProperty(facade => facade.Vertices, triangle.Vertices)
                .SetProperty(facade => facade.Faces, triangle.Faces);
            product = graphic.Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        var host = application.Host;

        // The command runs on a newly opened plain drawing; its work finishes asynchronously,
        // hence the polling below.
        host.CadCommandManager.Invoke(Group, "ELDEZA_COMPRESS_GRAPHICS", host.CreateEnvironment(), host.DocManager.Open("Drawing1.dwg"));

        // The loop ends on success or after 60 s without failing; the asserts below report a
        // timeout.
        var deadline = DateTime.UtcNow.AddSeconds(60);
        while (!IsCompressed(repository, product) && DateTime.UtcNow < deadline)
        {
            await Task.Delay(50);
        }

        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(product, out var compressedProduct));
        // Compression replaces the static graphic facade instead of adding one beside it.
        Assert.False(compressedProduct.TryGetPredefinedFacade<IStaticGraphic>(out _));
        Assert.True(compressedProduct.TryGetPredefinedFacade<IStaticGraphicCompressible>(out var compressed));
        // The compressed mesh must give back the original three vertices in order.
        Assert.Equal(triangle.Vertices, compressed.CompressedMesh.Mesh.Vertices);
    }

    [Fact]
    public void The_conversion_named_by_the_outdated_meshes_notice_is_on_the_host_s_command_table()
    {
        using var application = new StartedApplication(_dataFolder);

        // Single fails unless exactly one command has this name.
        var command = application.Host.CadCommandManager.Commands.Single(c => c.Name == "ELDEZA_CONVERT_GRAPHICS");

        Assert.Equal((Group, DemoStrings.ConvertGraphics), (command.Group, command.Description));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// True once the product exists and carries the compressible graphic facade.
    /// </summary>
    private static bool IsCompressed(IConcurrentRepository repository, ProductId product)
    {
        using var read = repository.ReadConnection(false);
        return read.TryGetProduct(product, out var found) && found.TryGetPredefinedFacade<IStaticGraphicCompressible>(out _);
    }

    /// <summary>
    /// A position in metres on the z = 0 plane.
    /// </summary>
    private static Position3D Point(double x, double y) =>
        new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(0));
}
