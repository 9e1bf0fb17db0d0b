/*
 * Drives the drawing of representations through the whole project and the host. Two tests add, in
 * one repository transaction, a product with a space view and either a linear volume or a space
 * square. They wait until the client repository shows the view's data, then open the view's
 * drawing and world-draw its single entity until a shell appears, and check that shell's color and
 * proportions. The third test skips the host: it builds family data for a linear volume and a
 * static graphic, nests the graphic in a child of a parent instance, and asks the factory for the
 * volume's nested representation. That representation draws nothing and has no bounds.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.CadViewEntities;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments's representations of linear volumes, space squares and element graphic symbols, made by the project's representation factory
/// and drawn into a view's drawing opened on the host.
/// </summary>
public sealed class ViewRepresentationsPartBTests : IDisposable
{
    /// <summary>
    /// One folder name per test class instance.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_linear_volume_of_a_view_s_product_is_drawn_into_the_view_opened_on_the_host_as_its_blue_prism()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // All four cross-section sizes are 0.5 m and the length is 2 m, which gives the 4 to 1
        // ratio checked below.
        var viewId = AddViewedProduct(project, product => product.AddFamilyOrThrow<ILinearVolume>().EditableFacade()
            .SetProperty(volume => volume.Length, Length.CreateOrThrow(Meter.FromMeter(2)))
            .SetProperty(volume => volume.TargetLength, (Distance)Length.CreateOrThrow(Meter.FromMeter(2)))
            .SetProperty(volume => volume.InWidth, Length.CreateOrThrow(Meter.FromMeter(0.5)))
            .SetProperty(volume => volume.InHeight, Length.CreateOrThrow(Meter.FromMeter(0.5)))
            .SetProperty(volume => volume.OutWidth, Length.CreateOrThrow(Meter.FromMeter(0.5)))
            .SetProperty(volume => volume.OutHeight, Length.CreateOrThrow(Meter.FromMeter(0.5))));

        // Drawing is retried until at least one shell primitive has been recorded.
        var draw = DrawOpenedView(application, project, viewId, drawn => drawn.Primitives.Any(primitive => primitive.Kind == "Shell"));

        var shell = Assert.Single(draw.Primitives, primitive => primitive.Kind == "Shell");
        // Pure blue in RGB.
        Assert.Equal(new Color(0, 0, 255), shell.Color);
        var span = (X: shell.Points.Max(p => p.X) - shell.Points.Min(p => p.X), Z: shell.Points.Max(p => p.Z) - shell.Points.Min(p => p.Z));
        // Length 2 m over width 0.5 m is 4, so the volume's length shows along Z of the drawn
        // points and its width along X; the check is to 6 decimals.
        Assert.Equal(4, span.Z / span.X, 6);
    }

    [Fact]
    public async Task A_space_square_of_a_view_s_product_is_drawn_into_the_view_opened_on_the_host_as_its_cube()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var viewId = AddViewedProduct(project, product => product.AddPredefinedFamily<ISpaceSquare>().EditableFacade()
            .SetProperty(square => square.SideLength, Length.CreateOrThrow(Meter.FromMeter(2))));

        var draw = DrawOpenedView(application, project, viewId, drawn => drawn.Primitives.Any(primitive => primitive.Kind == "Shell"));

        var shell = Assert.Single(draw.Primitives, primitive => primitive.Kind == "Shell");
        // The cube's eight corners.
        Assert.Equal(8, shell.Points.Length);
        var spanX = shell.Points.Max(p => p.X) - shell.Points.Min(p => p.X);
        // Checked first so that the ratios below never divide by zero.
        Assert.True(spanX > 0);
        // The Y and Z spans equal the X span, as a cube's sides do.
        Assert.Equal(1, (shell.Points.Max(p => p.Y) - shell.Points.Min(p => p.Y)) / spanX, 6);
        Assert.Equal(1, (shell.Points.Max(p => p.Z) - shell.Points.Min(p => p.Z)) / spanX, 6);
    }

    [Fact]
    public async Task A_linear_volume_nested_in_an_instance_that_holds_an_instance_with_graphic_is_hidden_and_unbounded()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Two separate products are made in one transaction, one with a linear volume and one with
        // a static graphic.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            access.NewProduct().AddFamilyOrThrow<ILinearVolume>();
            access.NewProduct().AddFamilyOrThrow<IStaticGraphic>();
        }, TransactionDescription.AddingProduct));
        using var read = repository.ReadConnection();
        var products = read.GetProducts().Select(p => (IReadOnlyProductInstanceComposition)p).ToArray();
        var creator = new Factory<IConcurrentDrawableFamiliesDataCreator>().Create(project);
        // The product without that facade yields null and is filtered out; Single then requires
        // exactly one match.
        var volume = creator.Create(products.Select(p => p.TryGetPredefinedFacade<ILinearVolume>(out var f) ? f : null).Single(f => f != null)!, read);
        var graphic = creator.Create(products.Select(p => p.TryGetPredefinedFacade<IStaticGraphic>(out var f) ? f : null).Single(f => f != null)!, read);
        // The parent has no families of its own, and its one nested instance holds the graphic's
        // data. The volume itself is passed separately as the family to represent.
        var parent = Instance([Instance([], [graphic])], []);
        // The view data and the context services below are proxies of
        // ViewDocumentModelDrawingTests.Defaults.
        var view = CachelessDataCacheEntry.FromData(new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))),
            DispatchProxy.Create<ISpaceDwgViewData, ViewDocumentModelDrawingTests.Defaults>());
        var context = new RepresentationCreationContext(Default<IConcurrentProductInstanceLayerProvider>(), Default<IConcurrentClipSourceBlockProvider>(),
            Default<IConcurrentTableReferenceBlockPreparerFactory>(), Default<IConcurrentDocumentationRegisterBlockPreparerFactory>(),
            Default<IConcurrentTableInStampLayoutWriter>(), Default<IConcurrentJointElementGripsProvider>());

        Assert.True(new Factory<IConcurrentRepresentationFactory>().Create(project).TryCreateNestedViewRepresentation(view, volume, parent, context,
            out var representation));
        var space = Assert.IsAssignableFrom<LinearVolumeGraphicViewRepresentation>(representation);
        space.InvalidateGraphicParts(default);
        var host = new RecordingWorldDraw();
        space.DrawViewRepresentation(new GiWorldDraw(host, new GiWorldGeometry(host, new Prisarix.Common.InternationalSystemOfUnits.PositiveScalar(1000)), DummyLineTypeToObjectIdConverter.Instance),
            default, GripOffsetsProvider<ICustomGripData>.Empty, EntityDrawContext.DwgExport());

        // Under such a parent the volume is neither drawn nor bounded.
        Assert.Empty(host.Primitives);
        Assert.True(space.GetBoundBox().IsNone());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A product instance's data holding the nested instances and drawable families, as Eldeza.Bim.CacheControllers's controller makes it.
    /// </summary>
    private static IDataCacheEntry<IProductInstanceData> Instance(IReadOnlyList<IDataCacheEntry<IProductInstanceData>> nested,
        IReadOnlyList<IDataCacheEntry<IDrawableFamilyData>> families)
    {
        var id = new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        // The graphic model and visibility entries are empty and keyed by the instance's own id;
        // the remaining lists are empty and the last two values null.
        return CachelessDataCacheEntry.FromData(id, (IProductInstanceData)new ProductInstanceData(CachelessDataCacheEntry.Empty<ISpaceGraphicModel>(id),
            nested, CachelessDataCacheEntry.Empty<IProductInstanceVisibilityData>(id), families, [], [], null, null));
    }

    /// <summary>
    /// Any interface as a ViewDocumentModelDrawingTests.Defaults proxy.
    /// </summary>
    private static T Default<T>() => DispatchProxy.Create<T, ViewDocumentModelDrawingTests.Defaults>();

    /// <summary>
    /// A product with a space view and what the arrangement adds; waits until the project's data lists the view.
    /// </summary>
    private static ViewId AddViewedProduct(IAsyncNestedLifetime project, Action<IProduct> arrange)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Assigned inside the transaction; the assert stops the test if the transaction fails
        // before the id is used.
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Room", null);
            viewId = ViewEntitiesPasteTests.NewSpaceView(product, "View1").Id;
            arrange(product);
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // The client repository may not list the new product at once. This polls for up to 20
        // seconds until some product's views include the new id with its data present, and a
        // time-out fails the test.
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsData().Products.Any(p => p.TryGetData(out var data) &&
            data.Views.Any(v => new ViewId(v.Id).Equals(viewId) && v.TryGetData(out _))), TimeSpan.FromSeconds(20)));
        return viewId;
    }

    /// <summary>
    /// Opens the view's drawing on the host and world-draws its one entity until the project has drawn what is awaited into it.
    /// </summary>
    private static RecordingWorldDraw DrawOpenedView(StartedApplication application, IAsyncNestedLifetime project, ViewId viewId,
        Func<RecordingWorldDraw, bool> awaited)
    {
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        // The CAD environment comes from the application's lifetime, not the project's.
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        var draw = new RecordingWorldDraw();
        // At most 800 passes of 50 ms each, about 40 s. awaited is checked on the latest recording
        // before each pass. If it never holds, that recording is returned and the caller's asserts
        // fail.
        for (var i = 0; i < 800 && !awaited(draw); i++)
        {
            Thread.Sleep(50);
            // Work queued for the host's context runs here, between sleeps, so the drawing can be
            // filled in on this thread.
            application.Host.ContextExecutor.RunPending();
            using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
            using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
            // Model space is read again each pass, since its content can change while pending work
            // runs.
            var ids = modelSpace.Object.NewIterator().ToArray();
            // A fresh recording each pass, so the returned one holds only the latest draw.
            draw = new RecordingWorldDraw();
            // Drawing happens only when model space holds exactly one entity and it opens for read
            // as a SpaceRigidViewEntity; otherwise this pass records nothing.
            if (ids.Length == 1 && environment.OpenCadObjectService.TryOpen(ids[0], OpenMode.ForRead, out SpaceRigidViewEntity? entity))
            {
                // The entity is drawn within its cookie's scope, and the cookie is disposed
                // afterwards.
                using (entity.ToCookie())
                {
                    entity.WorldDraw(draw);
                }
            }
        }

        return draw;
    }
}
