/*
 * Opens a project, adds a "Room" product with a space view plus the content under test, then opens
 * the view's drawing on the host. DrawOpenedView polls the drawing's model space, running pending
 * host work between polls, and world-draws its single view entity into a recorder until the
 * awaited primitive appears. The tests check a compressed static graphic's mesh and colour, a
 * sphere's tessellated shell, and a rectangular connection point's outline, slots, normal and
 * glyph. Dispose removes the temporary data folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.MeshCompression;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments's volume representations, made by the project's representation factory for a view's product and drawn into the
/// view's drawing opened on the host: a compressed static graphic placed as the import and the graphics conversion
/// place it (its own product, instanced with a space graphic model), and a space sphere.
/// </summary>
public sealed class VolumeViewRepresentationTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_compressed_static_graphic_instanced_in_a_view_s_product_is_drawn_into_the_opened_view_as_its_mesh_in_its_colour()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Four vertices of a unit tetrahedron and twelve indices, which make four triangles.
        var mesh = new Eldeza.Mesh.Mesh([P(0, 0, 0), P(1, 0, 0), P(0, 1, 0), P(0, 0, 1)], [0, 2, 1, 0, 1, 3, 0, 3, 2, 1, 2, 3]);
        var viewId = AddViewedProduct(project, (access, product) =>
        {
            var graphic = access.NewProduct();
            graphic.AddFamilyOrThrow<ISpaceGraphicModel>();
            // The graphic product carries both the space graphic model and the compressible static
            // graphic, whose mesh is stored compressed together with its colour.
            graphic.AddFamilyOrThrow<IStaticGraphicCompressible>().EditableFacade()
                .SetProperty(facade => facade.CompressedMesh, MeshCompressor.ToCompressedMesh(mesh))
                .SetProperty(facade => facade.Color, Eldeza.CommonValueObjects.Color.FromSRgb(200, 10, 20, 0));
            // The instance is placed with a translation of (5, 0, 0) and unrotated axes, yet the
            // assertion below expects the untranslated vertices.
            product.NewProductInstance(graphic).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                .SetProperty(model => model.Transformation, new TransformationMatrix(P(5, 0, 0), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
        });

        // Until the mesh's detail levels are stored (the view is told and redraws), its box stands in for it (a shell of its
        // eight corners).
        var draw = DrawOpenedView(application, project, viewId, shell => shell.Points.Length == 4);

        var shell = Assert.Single(draw.Primitives, primitive => primitive.Kind == "Shell");
        // Points are rounded to six decimals and sorted, so the order in which the vertices are
        // drawn does not matter; the tuples sort X first, then Y, then Z.
        Assert.Equal([(0d, 0d, 0d), (0, 0, 1), (0, 1, 0), (1, 0, 0)], shell.Points.Select(p => (Math.Round(p.X, 6), Math.Round(p.Y, 6), Math.Round(p.Z, 6))).Order());
        // The expected colour carries the red, green and blue values given to FromSRgb, in ByColor
        // mode.
        Assert.Equal(new Color(200, 10, 20, ColorMode.ByColor), shell.Color);
    }

    [Fact]
    public async Task A_space_sphere_of_a_view_s_product_is_drawn_into_the_opened_view_as_its_tessellated_shell()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var viewId = AddViewedProduct(project, (_, product) => product.AddPredefinedFamily<ISpaceSphere>().EditableFacade()
            .SetProperty(sphere => sphere.Radius, Length.CreateOrThrow(Meter.FromMeter(0.5))));

        // Any shell ends the wait, since the sphere has no placeholder to skip.
        var draw = DrawOpenedView(application, project, viewId, _ => true);

        var shell = Assert.Single(draw.Primitives, primitive => primitive.Kind == "Shell");
        // The test expects 400 points, a 20 by 20 grid.
        Assert.Equal(20 * 20, shell.Points.Length);
        // Assert.Equal with a precision of 6 rounds both values to six decimals, so every point
        // must lie 0.5 m from the origin.
        Assert.All(shell.Points, point => Assert.Equal(0.5, Math.Sqrt(point.X * point.X + point.Y * point.Y + point.Z * point.Z), 6));
    }

    [Fact]
    public async Task A_space_connection_point_instanced_in_a_view_s_product_is_drawn_into_the_opened_view_as_its_slotted_outline_and_normal()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var viewId = AddViewedProduct(project, (access, product) =>
        {
            var point = access.NewNamedProduct("Point", null);
            point.AddFamilyOrThrow<ISpaceGraphicModel>();
            // A rectangular profile 0.4 m wide and 0.2 m high, with two alignment slots.
            point.AddFamilyOrThrow<ISpaceConnectionPoint>().EditableFacade()
                .SetProperty(facade => facade.Profile, PipeProfileType.Rect)
                .SetProperty(facade => facade.Width, Length.CreateOrThrow(Meter.FromMeter(0.4)))
                .SetProperty(facade => facade.Height, Length.CreateOrThrow(Meter.FromMeter(0.2)))
                .SetProperty(facade => facade.AlignmentSlotCount, 2u);
            product.NewProductInstance(point);
        });

        // The wait ends on a "Polygon" primitive, the glyph checked at the end, rather than on a
        // shell.
        var draw = DrawOpenedView(application, project, viewId, _ => true, "Polygon");

        // Height along X, width along Y; two slots cut the outline's two long sides, each closed by a half circle.
        var polylines = draw.Primitives.Where(primitive => primitive.Kind == "Polyline").Select(primitive => primitive.Points).ToArray();
        // A slot is recognised only by having exactly 17 points.
        var slots = polylines.Where(points => points.Length == 17).ToArray();
        Assert.Equal(2, slots.Length);
        // Half the distance between a slot's first and last points must be 0.02.
        Assert.All(slots, slot => Assert.Equal(0.02, Math.Round(Math.Sqrt(Math.Pow(slot[0].X - slot[^1].X, 2) + Math.Pow(slot[0].Y - slot[^1].Y, 2)) / 2, 6)));
        // The outline is every other polyline that has a point at Z 0 with a nonzero X, and all of
        // them are flattened into one point set.
        var outline = polylines.Where(points => points.Length != 17 && points.Any(p => p.Z == 0 && Math.Abs(p.X) > 0)).SelectMany(points => points).ToArray();
        // Height 0.2 along X gives X from -0.1 to 0.1; width 0.4 along Y gives Y from -0.2 to 0.2.
        Assert.Equal((-0.1, 0.1, -0.2, 0.2), (Math.Round(outline.Min(p => p.X), 6), Math.Round(outline.Max(p => p.X), 6), Math.Round(outline.Min(p => p.Y), 6), Math.Round(outline.Max(p => p.Y), 6)));
        // The normal is a two-point polyline from the origin to (0, 0, 0.2).
        Assert.Contains(polylines, points => points.Select(p => (Math.Round(p.X, 6), Math.Round(p.Y, 6), Math.Round(p.Z, 6))).SequenceEqual([(0d, 0d, 0d), (0, 0, 0.2)]));
        var upGlyph = Assert.Single(draw.Primitives, primitive => primitive.Kind == "Polygon");
        Assert.Equal(new Color(128, 128, 128, ColorMode.ByAci), upGlyph.Color);
        // Every glyph point lies at or beyond the outline's +X edge at 0.1, within 1e-9.
        Assert.All(upGlyph.Points, p => Assert.True(p.X >= 0.1 - 1e-9));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Builds a position from plain meter values.
    /// </summary>
    private static Position3D P(double x, double y, double z) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(z));

    private static ViewId AddViewedProduct(IAsyncNestedLifetime project, Action<RepositoryWriteAccess, IProduct> arrange)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        // The view id is set inside the transaction lambda, so it is only meaningful if the
        // transaction ran and succeeded, which the assertion checks.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Room", null);
            // The view is named "View1", matching the drawing name DrawOpenedView opens.
            viewId = ViewEntitiesPasteTests.NewSpaceView(product, "View1").Id;
            arrange(access, product);
        }, TransactionDescription.AddingProduct));
        return viewId;
    }

    /// <summary>
    /// Opens the view's drawing on the host and world-draws its one entity until the awaited shell (or primitive of the awaited kind) is drawn into it, at the
    /// coarsest precision, as a viewport far off asks for it (the host stand-in has no viewport to choose one).
    /// </summary>
    private static RecordingWorldDraw DrawOpenedView(StartedApplication application, IAsyncNestedLifetime project, ViewId viewId,
        Func<(string Kind, CadPoint3D[] Points, Color Color), bool> awaited, string awaitedKind = "Shell")
    {
        // Activates the view's drawing if it is already open, or else opens or creates it, on the
        // host's document manager.
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        var draw = new RecordingWorldDraw();
        // The loop polls at most 800 times with a 50 ms sleep each, about 40 seconds in all. If
        // the awaited primitive never appears, the last recording is returned and the caller's
        // assertions fail.
        for (var i = 0; i < 800 && !draw.Primitives.Any(primitive => primitive.Kind == awaitedKind && awaited(primitive)); i++)
        {
            Thread.Sleep(50);
            // Runs the work queued on the host's context, so the view can update between polls.
            application.Host.ContextExecutor.RunPending();
            // The block table and model space are opened anew and disposed on every pass, so each
            // pass sees the current entities.
            using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
            using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
            var ids = modelSpace.Object.NewIterator().ToArray();
            // A fresh recorder on each pass means the result holds only the last draw.
            draw = new RecordingWorldDraw();
            // Drawing happens only when the model space holds exactly one entity and it opens as a
            // SpaceRigidViewEntity.
            if (ids.Length == 1 && environment.OpenCadObjectService.TryOpen(ids[0], OpenMode.ForRead, out SpaceRigidViewEntity? entity))
            {
                // The cookie and the precision override are both disposed right after WorldDraw,
                // so they cover that one draw only.
                using (entity.ToCookie())
                using (DrawPrecisionOverride.Enter(PrecisionRange.MinRange))
                {
                    entity.WorldDraw(draw);
                }
            }
        }

        // The drawing is closed before returning, and the assertion fails if the close reports
        // failure.
        Assert.True(application.Host.DocManager.Close(document));
        return draw;
    }
}
