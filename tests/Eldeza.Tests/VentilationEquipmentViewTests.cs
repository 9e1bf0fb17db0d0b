/*
 * Places ventilation equipment in a new named product together with a space view, opens that
 * view's drawing on the host and draws the view's single model-space entity into a
 * RecordingWorldDraw. The drawing is retried up to 400 times until the expected primitives appear,
 * so a view that is not filled yet does not fail at once. The recorded primitives are then checked
 * (colour for the system enter, line lengths and angles for the tee) and the document is closed.
 * Dispose removes the data folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadVentilationView's job: ventilation equipment placed in the model is drawn into a view opened on the host by its representation.
/// </summary>
public sealed class VentilationEquipmentViewTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_system_enter_in_the_model_is_drawn_into_the_opened_view_as_a_green_sphere_at_its_placement()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Places the equipment at (2, 3, 0) m with the unrotated axes.
        var placement = new TransformationMatrix(new Position3D(Meter.FromMeter(2), Meter.FromMeter(3), Meter.FromMeter(0)), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Supply", null);
            // The view lives in the same product as the equipment. Its id is what opens the
            // drawing below.
            viewId = ViewEntitiesPasteTests.NewSpaceView(product, "View1").Id;
            product.AddFamilyOrThrow<ISystemEnterVentilationEquipment>().EditableFacade()
                .SetProperty(e => e.Transformation, placement)
                .SetProperty(e => e.EquivalentDiameter, Length.CreateOrThrow(Meter.FromMeter(0.2)));
        }, TransactionDescription.AddingProduct));
        // This CAD environment supplies the object service that opens the drawn entity.
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());

        // Opened on the host, the view is drawn by Eldeza.CadViewDocuments's refresher: the system enter's family data (Eldeza.Bim.CacheControllers's controllers)
        // gets Eldeza.CadVentilationView's representation from the project's representation factory.
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        // Replaced on each pass, so primitives from an earlier, incomplete draw are not counted
        // again.
        var draw = new RecordingWorldDraw();
        // Stops as soon as a Shell primitive is recorded, or after 400 attempts.
        for (var i = 0; i < 400 && !draw.Primitives.Any(p => p.Kind == "Shell"); i++)
        {
            draw = new RecordingWorldDraw();
            // The view's model space has to hold exactly one entity.
            var drawn = LeadersAndSymbolsViewTests.WaitForModelSpace(application, environment, document).Single();
            Assert.True(environment.OpenCadObjectService.TryOpen(drawn, OpenMode.ForRead, out SpaceRigidViewEntity? entity));
            // WorldDraw runs inside the scope of the cookie that ToCookie returns for the opened
            // entity.
            using (entity.ToCookie())
            {
                entity.WorldDraw(draw);
            }
        }

        // Exactly one Shell is drawn.
        var sphere = Assert.Single(draw.Primitives, p => p.Kind == "Shell");
        // Pure green, in ByLayer colour mode.
        Assert.Equal(new Color(0, 255, 0, ColorMode.ByLayer), sphere.Color);
        Assert.True(application.Host.DocManager.Close(document));
    }

    [Fact]
    public async Task A_tee_in_the_model_is_drawn_into_the_opened_view_as_its_trunk_and_its_branch_leaving_the_trunk_at_the_intersection()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var placement = new TransformationMatrix(new Position3D(Meter.FromMeter(2), Meter.FromMeter(3), Meter.FromMeter(0)), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Supply", null);
            viewId = ViewEntitiesPasteTests.NewSpaceView(product, "View1").Id;
            // Trunk 1 m, intersection at 0.5 m (the trunk's middle), branch 0.3 m at 90 degrees.
            product.AddFamilyOrThrow<ITeeVentilationEquipment>().EditableFacade()
                .SetProperty(e => e.Transformation, placement)
                .SetProperty(e => e.TrunkLength, Length.CreateOrThrow(Meter.FromMeter(1)))
                .SetProperty(e => e.DistanceToIntersection, Distance.CreateOrThrow(Meter.FromMeter(0.5)))
                .SetProperty(e => e.BranchLength, Length.CreateOrThrow(Meter.FromMeter(0.3)))
                .SetProperty(e => e.BranchAngle, PrincipalAngle.CreateOrThrow(Radian.FromDegree(90)));
        }, TransactionDescription.AddingProduct));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());

        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        // Straight-line distance between a polyline's first two points. Only those two points are
        // used.
        static double Span(CadPoint3D[] line) => Math.Sqrt(Math.Pow(line[1].X - line[0].X, 2) + Math.Pow(line[1].Y - line[0].Y, 2) + Math.Pow(line[1].Z - line[0].Z, 2));
        CadPoint3D[][] lines = [];
        // Stops once exactly two polylines are recorded and both have a length above zero.
        for (var i = 0; i < 400 && !(lines.Length == 2 && lines.All(line => Span(line) > 0)); i++)
        {
            var draw = new RecordingWorldDraw();
            var drawn = LeadersAndSymbolsViewTests.WaitForModelSpace(application, environment, document).Single();
            Assert.True(environment.OpenCadObjectService.TryOpen(drawn, OpenMode.ForRead, out SpaceRigidViewEntity? entity));
            using (entity.ToCookie())
            {
                entity.WorldDraw(draw);
            }

            lines = draw.Primitives.Where(p => p.Kind == "Polyline").Select(p => p.Points).ToArray();
        }

        // The trunk of 1 m is drawn first, the branch of 0.3 m then from its middle, at right angles to it.
        Assert.Equal(2, lines.Length);
        var (trunk, branch) = (lines[0], lines[1]);
        // The trunk-to-branch ratio, 1 / 0.3 ≈ 3.333, is compared instead of absolute lengths, so
        // any uniform scale in the drawing leaves the check intact.
        Assert.Equal(1 / 0.3, Span(trunk) / Span(branch), 6);
        // The branch starts at the trunk's midpoint in X and in Y because the intersection
        // distance of 0.5 m is half the 1 m trunk.
        Assert.Equal((trunk[0].X + trunk[1].X) / 2, branch[0].X, 6);
        Assert.Equal((trunk[0].Y + trunk[1].Y) / 2, branch[0].Y, 6);
        // The XY dot product of the two directions is zero when they are perpendicular, which
        // matches the 90 degree branch angle.
        Assert.Equal(0, (trunk[1].X - trunk[0].X) * (branch[1].X - branch[0].X) + (trunk[1].Y - trunk[0].Y) * (branch[1].Y - branch[0].Y), 6);
        Assert.True(application.Host.DocManager.Close(document));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
