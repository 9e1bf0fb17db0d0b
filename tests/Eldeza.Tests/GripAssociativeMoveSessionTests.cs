/*
 * Draws a product and a duct ending at it into an attached view document, then drives the view's
 * associative move session in two ways. The first test calls the session service directly and
 * compares model space before and after; the second drags a grip on the host's context executor,
 * catches the AssociativeMoveSpaceObjectEventArgs the drop publishes and waits for the repository
 * to show the move committed. ProductAndDuctDrawn prepares both, and Environment builds a
 * CadEnvironment from the application's host.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.AssociativityObjects;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadCommands;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Moving;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Eldeza.Tests.AssociativityRepoObjectServiceTests;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewEntities's associative move session, as a grip drag on a drawn product runs it (Eldeza.ModelsRepository.Graph.Adjusting's job): the drag's start opens the view
/// document's session over the pick-first selection, the drop moves the product and stretches its connected duct (the
/// move the session publishes for the repository), a drag's preview shows the product's copy moved and the duct as a
/// schematic trace, and the session's close takes the preview away. The product list is Eldeza.Bim.CacheControllers's project data controller's;
/// the traces graph is pushed into its cache as Eldeza.Bim.CacheControllers's controller would fill it (the associative move command on routed
/// ducts, with the graph Eldeza.Bim.CacheControllers's controller builds, is <see cref="GripObjectMoveTests"/>').
/// </summary>
public sealed class GripAssociativeMoveSessionTests : IDisposable
{
    /// <summary>
    /// A unique temporary folder per test, removed in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_drag_previews_the_product_moved_and_its_duct_stretched_and_the_session_s_close_erases_the_preview()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var environment = Environment(application);
        var (document, service, product, productEntity, _) = ProductAndDuctDrawn(application, project, environment);
        var openService = environment.OpenCadObjectService;

        // Model space ids taken before the preview, so the preview's new entities can be found by
        // difference.
        var drawn = AddLeaderCadCommandTests.ModelSpace(environment, document);
        // The session opens with the product's entity as its selection.
        service.OpenSession(new SelectedObjectIdsCollection([productEntity]));
        // Asks the session to move the product's preview; the call must report success.
        Assert.True(service.GetSession().TryTransformFakeObjects(openService, document.Database, product.Id, P(2, 0), V(1, 1), 1));

        var preview = AddLeaderCadCommandTests.ModelSpace(environment, document).Except(drawn).ToArray();
        // Exactly two new entities: a schematic trace for the duct and a copy of the product.
        Assert.Equal(2, preview.Length);
        Assert.Contains(preview, id => openService.TryOpen(id, OpenMode.ForRead, out SchematicTraceEntity? _));
        var copy = preview.Single(id => openService.TryOpen(id, OpenMode.ForRead, out SpaceRigidViewEntity? _));
        // The cookie is disposed at the end of the block, before the session closes.
        using (var copyCookie = openService.OpenOrThrow<SpaceRigidViewEntity>(copy, OpenMode.ForRead))
        {
            Assert.Equal(new CadPoint3D(1, 1, 0), copyCookie.Object.LocalTransformMatrix.Origin);
        }

        service.CloseSession(openService);
        // None of the preview's ids may remain in model space after the close.
        Assert.Empty(AddLeaderCadCommandTests.ModelSpace(environment, document).Intersect(preview));
    }

    [Fact]
    public async Task A_grip_of_a_drawn_product_dragged_on_the_host_moves_the_product_and_stretches_its_duct()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // A DllMain-tagged lifetime registering AssociativeMoveCatcher as a singleton, so the
        // Factory below returns the one instance that receives the published moves.
        await using var lifetime = await application.ApplicationLifetime.CreateAsyncLifetime<IDllMainLifetimeTag>(
            ConstantList.Create<IRegistration>(new AsSelfSingletonRegistration<IDllMainLifetimeTag>(typeof(AssociativeMoveCatcher))));
        var moves = new Factory<AssociativeMoveCatcher>().Create(lifetime);
        var environment = Environment(application);
        var (document, _, product, productEntity, scale) = ProductAndDuctDrawn(application, project, environment);
        // The product's entity becomes the pick-first selection the drag's start opens the session
        // over.
        document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(productEntity, [])]));

        // The host drags on its main thread, while no scene update of the view runs.
        Exception? dragFailure = null;
        // Runs on the host's executor: drag start, the grip move and drag end happen in that order
        // on one entity opened for write.
        Prisarix.CadInterop.CadEnvironmentAction drag = _ =>
        {
            using var entity = Environment(application).OpenCadObjectService.OpenOrThrow<SpaceRigidViewEntity>(productEntity, OpenMode.ForWrite);
            entity.Object.NotifyDragStatus(CadDbEntityBase.EntityDragStatus.Start);
            // Grips are in drawing units, so the grip at the product's place is found at 2 * scale
            // along X.
            var grip = entity.Object.GetCustomGripPoints(1, 1, new CadVector3D(0, 0, 1), 0)
                .Single(g => ((CustomGripDataMediator)g).GripPoint.Equals(new CadPoint3D(2 * scale, 0, 0)));
            // An offset of (scale, scale) in drawing units is one model unit along X and along Y.
            entity.Object.MoveGripPointsAt([grip], new CadVector3D(scale, scale, 0), 0);
            entity.Object.NotifyDragStatus(CadDbEntityBase.EntityDragStatus.End);
        };
        // Only a failure of this drag is recorded; failures of other actions leave the captured
        // value as it was.
        application.Host.ContextExecutor.ActionFailed += failed => dragFailure = failed.Action == drag ? failed.Exception : dragFailure;
        application.Host.ContextExecutor.Execute(drag, default);
        Assert.Null(dragFailure);

        // Waits up to 30 seconds for the first published move.
        var moved = await moves.First.Task.WaitAsync(TimeSpan.FromSeconds(30));
        // The move must hold exactly one joint, the product, and one trace, the duct.
        var joint = Assert.Single(moved.Joints);
        Assert.Equal((product.Id, V(1, 1)), (joint.Id.AsUntyped(), joint.Offset));
        var trace = Assert.Single(moved.Traces);
        Assert.Equal((P(0, 1), P(3, 1)), (trace.BeginAxis, trace.EndAxis));

        // Eldeza.Editor.Basic.Reactors's handler commits the move Eldeza.CadViewDocuments's collector sends: the product at its new place, the duct's axis stretched.
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The commit follows the event, so the test waits until the product's stored translation
        // equals P(3, 1) before checking both objects.
        await Poll.Whether(() =>
        {
            using var read = repository.ReadConnection();
            Assert.True(read.TryGetProductInstance(new ProductInstanceId(product.Id.DataObjectId), out var movedProduct));
            return movedProduct.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation.Translation.Equals(P(3, 1));
        });

        using (var read = repository.ReadConnection())
        {
            Assert.True(read.TryGetProductInstance(new ProductInstanceId(product.Id.DataObjectId), out var productRead));
            // trace.Id is the duct's instance id.
            Assert.True(read.TryGetProductInstance(trace.Id, out var ductRead));
            Assert.Equal(P(3, 1), productRead.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation.Translation);
            // The duct's stored axis must match the trace's new ends.
            Assert.Equal([P(0, 1), P(3, 1)], ductRead.GetPredefinedFacadeOrThrow<IAxis>().InterpolationPoints);
        }
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A product and its duct drawn into a view opened and attached on the host; the view's model's product, made in the
    /// repository, in the product list Eldeza.Bim.CacheControllers's controller fills, and its traces graph (the duct from (0, 0) to (2, 0), ending
    /// at the product) in its cache.
    /// </summary>
    private static (CadDocumentCookie Document, IAssociativityCadObjectService Service, IDataCacheEntry<IDrawableObjectData> Product,
        ObjectId ProductEntity, double Scale) ProductAndDuctDrawn(StartedApplication application, IAsyncNestedLifetime project, CadEnvironment environment)
    {
        ProductId model = default;
        // The product whose model holds the view; only its id is kept.
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access => { model = access.NewNamedProduct("Model", null).Id; },
            TransactionDescription.AddingProduct));
        // A new view id within the Model product's model.
        var viewId = new ViewId(new RepositoryObjectId(model.ModelId, new ModelObjectId(Guid.NewGuid())));
        var (view, _) = ViewDocumentModelDrawingTests.SpaceViewAndLevel(project, viewId);
        var (product, _) = ViewDocumentModelDrawingTests.LevelInstance(project, P(2, 0));
        var (duct, _) = ViewDocumentModelDrawingTests.LevelInstance(project, P(0, 0));
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
            {
                Assert.True(access.TryGetProductInstance(new ProductInstanceId(duct.Id.DataObjectId), out var ductInstance));
                ductInstance.Product.AddFamilyOrThrow<IAxis>().EditableFacade().SetProperty(a => a.InterpolationPoints, new[] { P(0, 0), P(2, 0) }.ToList());
            },
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        // Registers the product list entry with a traces graph of one trace, the duct, and a joint
        // of the product at the trace's end point.
        var productData = ListedProductWithGraph(project, model.AsUntyped(),
            Graph((new Trace(new ProductInstanceId(duct.Id.DataObjectId), P(0, 0), P(2, 0)), new[] { new Joint(new ProductInstanceId(product.Id.DataObjectId), P(2, 0)) })));
        // Waits up to 20 seconds for the listed product data and its category hierarchy before the
        // drawing is opened.
        Assert.True(SpinWait.SpinUntil(() => productData.TryGetData(out var data) && data.CategoryHierarchy.TryGetData(out _), TimeSpan.FromSeconds(20)));
        // Opens or creates View1.dwg for the view on the host's document manager.
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        // Attaching must come before the container can return the document by its database id.
        new Factory<IConcurrentDwgDocumentAttacher>().Create(project).AttachToDocumentOrThrow(environment, document, viewId);
        Assert.True(new Factory<IConcurrentReadOnlyDwgViewDocumentContainer>().Create(project).TryGetDocument(document.Database.Id, out var attached));
        // Draws both instances; only after this does the object id map hold the product's entity.
        attached.FullRefresh(environment, new FullRefreshDrawingData(ConstantDictionary.Create((product.Id, product), (duct.Id, duct)), view));
        Assert.True(attached.DwgViewDocumentObjectIdMap.TryGetObjectId(product.Id, out var productEntity));
        // The view's DWG scale is returned for the grip test's offsets in drawing units.
        return (document, attached.AssociativityCadObjectService, product, productEntity, view.GetDwgScaleOrDefault());
    }

    /// <summary>
    /// Each call builds a new CadEnvironment from a new host environment; the drag calls it again
    /// inside the executor's action.
    /// </summary>
    internal static CadEnvironment Environment(StartedApplication application) =>
        new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());

    /// <summary>
    /// Catches the associative moves the session publishes when a drag is dropped.
    /// </summary>
    private sealed class AssociativeMoveCatcher : IConcurrentEventSubscriber<object, AssociativeMoveSpaceObjectEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
    {
        /// <summary>
        /// Completes with the objects of the first move received.
        /// </summary>
        public TaskCompletionSource<TransformedObjects> First { get; } = new();

        public Task OnRaise(EventPack<AssociativeMoveSpaceObjectEventArgs> pack)
        {
            foreach (var message in pack)
            {
                // TrySetResult keeps the first result; later messages are ignored instead of
                // throwing.
                First.TrySetResult(message.EventArgs.TransformedObjects);
            }

            return Task.CompletedTask;
        }
    }
}
