/*
 * Runs two end-to-end scenarios on a started application with a project opened in a temporary data
 * folder. The first creates a room view holding a fan instance, opens the view's drawing on the
 * host and waits for the fan's entity to appear in model space. It then selects that entity,
 * queues two point answers, invokes ELDEZA_ADD_LEADER and polls the repository until one leader is
 * in the view. Finally it sets the leader's numerator to a formula over the fan's name and polls
 * the drawing until a WorldDraw pass writes the text Fan. The second test sends
 * AddLeaderByLeaderTemplateCommand with the room view as its own template and expects the
 * handler's error and no leader.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CommonValueObjects;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using ReactorsStrings = Eldeza.Editor.Basic.Reactors.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's add-leader command typed on the host's command table over a view opened on the host: the picked instance
/// binds the leader, Eldeza.CadViewEntities.Jig's leader jig representation turns the two picked points into the leader's position, Eldeza.Editor.Basic.Reactors's
/// handler adds it to the view and Eldeza.CadViewDocuments draws it; Eldeza.Editor.Basic.Reactors's by-template handler refusing a view that is no leader template.
/// </summary>
public sealed class AddLeaderCadCommandTests : IDisposable
{
    /// <summary>
    /// A new folder for each test instance keeps each test's project data apart; Dispose deletes
    /// it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_leader_added_by_the_typed_command_is_bound_to_the_picked_instance_and_drawn_with_its_product_s_name()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (viewId, fan, fanName) = RoomWithFan(project);
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // Waits up to 20 seconds until the client-side product data lists the view with its data
        // loaded, before the drawing is opened.
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsData().Products.Any(p => p.TryGetData(out var data) &&
            data.Views.Any(v => new ViewId(v.Id).Equals(viewId) && v.TryGetData(out _))), TimeSpan.FromSeconds(20)));
        var host = application.Host;
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(host.CreateEnvironment());
        var openService = environment.OpenCadObjectService;
        ObjectId fanEntity = default;
        // Polls up to 400 times at 50 ms, about 20 seconds, and runs the work queued for the
        // host's context on each pass. It stops once a model-space entity opens as a
        // ProductInstanceViewRepresentation; the view holds a single product instance, the fan.
        for (var i = 0; i < 400 && fanEntity.IsNull; i++)
        {
            Thread.Sleep(50);
            host.ContextExecutor.RunPending();
            fanEntity = ModelSpace(environment, document).FirstOrDefault(id =>
                openService.TryGetViewRepresentation<ProductInstanceViewRepresentation>(id, out _));
        }

        Assert.False(fanEntity.IsNull);
        // The selection set holds the fan's entity, which is the instance the leader is bound to.
        document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(fanEntity, [])]));
        // The extension line point is picked first, then the leader point.
        host.InputManager.Answer(new CadPoint3D(3, 4, 0));
        host.InputManager.Answer(new CadPoint3D(1, 2, 0));

        host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_ADD_LEADER", host.CreateEnvironment(), document);

        var repository = new Factory<IConcurrentRepository>().Create(project);
        (FamilyId Id, ProductInstanceId Bound, Position2D Leader, Position2D ExtensionLine)? added = null;
        // The view is read again on a new read connection on each pass, for about 20 seconds,
        // until exactly one ISimpleLeader is found.
        for (var i = 0; i < 400 && added is null; i++)
        {
            Thread.Sleep(50);
            using var read = repository.ReadConnection();
            Assert.True(read.TryGetProductView(viewId, out var view));
            var leaders = view.GetPredefinedFamilies<ISimpleLeader>().ToList();
            added = leaders.Count == 1
                ? (leaders[0].Id, leaders[0].Facade().IdOfBoundProductInstance, leaders[0].Facade().Position, leaders[0].Facade().ExtensionLinePosition)
                : null;
        }

        Assert.NotNull(added);
        // The picked (1, 2, 0) and (3, 4, 0) become the leader position and the extension-line
        // position in metres, without z.
        Assert.Equal((fan, new Position2D(Meters(1), Meters(2)), new Position2D(Meters(3), Meters(4))),
            (added.Value.Bound, added.Value.Leader, added.Value.ExtensionLine));

        // Its numerator the formula over the bound instance's product name, the drawn leader shows the fan's name.
        var fieldIds = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project);
        // The field id comes from the NumeratorText member of the leader's facade, so the formula
        // set below targets the added leader's numerator.
        var numerator = new InstanceFieldId(added.Value.Id, fieldIds.FromPredefinedFacade<ISimpleLeader, string?>(l => l.NumeratorText));
        // The formula {0} over the one field given, the fan's product name, makes the numerator
        // equal to that name; the command is awaited for at most 30 seconds.
        new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new SetFormulaPropertyCommand(numerator, ConstantList.Create(fanName), "{0}")).WaitAsync(TimeSpan.FromSeconds(30)).GetAwaiter().GetResult();
        var draw = new RecordingWorldDraw();
        // Each pass makes a new recorder and draws every model-space entity again, so only texts
        // from the latest drawing are checked.
        for (var i = 0; i < 400 && !draw.Texts.Contains("Fan"); i++)
        {
            Thread.Sleep(50);
            host.ContextExecutor.RunPending();
            draw = new RecordingWorldDraw();
            foreach (var drawn in ModelSpace(environment, document))
            {
                Assert.True(environment.OpenCadObjectService.TryOpen(drawn, OpenMode.ForRead, out SpaceRigidViewEntity? entity));
                using (entity.ToCookie())
                {
                    entity.WorldDraw(draw);
                }
            }
        }

        Assert.Contains("Fan", draw.Texts);
        Assert.True(host.DocManager.Close(document));
    }

    [Fact]
    public async Task A_leader_by_template_is_refused_for_a_view_that_is_no_leader_template_and_nothing_is_added()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (viewId, fan, _) = RoomWithFan(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var position = new Position2D(Meters(1), Meters(2));

        // The room's own view is passed as the leader template; it is no leader template, so the
        // handler must refuse the command.
        var result = await client.ExecuteCommandAsync(new AddLeaderByLeaderTemplateCommand(viewId, fan, viewId,
            new LeaderPositionParameters(position, position, Meter.Zero))).WaitAsync(TimeSpan.FromSeconds(30));

        string? error = null;
        // When the command fails, the error text goes to the callback and the call returns false.
        Assert.False(result.TryGetAndHandleCommandOutput(e => error = e, out EmptyOutput _));
        Assert.Equal(ReactorsStrings.CannotGetProductThatMatchesTemplate, error);
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProductView(viewId, out var view));
        // After the refusal the view must hold no template leader reference.
        Assert.Empty(view.GetPredefinedFacades<ITemplateLeaderReference>());
    }

    public void Dispose()
    {
        // Cleanup is skipped when the folder was never created.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static Meter Meters(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    /// <summary>
    /// A room's view holding an instance of a fan, and the field of the fan instance's product name.
    /// </summary>
    internal static (ViewId View, ProductInstanceId Fan, InstanceFieldId FanName) RoomWithFan(IAsyncNestedLifetime project)
    {
        // The room, its view, the fan product and its instance are created in one transaction that
        // fills created; the assertion fails the test if the transaction does not succeed.
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var fieldIds = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project);
        (ViewId, ProductInstanceId, InstanceFieldId) created = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var room = access.NewNamedProduct("Room", null);
            var viewId = ViewEntitiesPasteTests.NewSpaceView(room, "View1").Id;
            var fanProduct = access.NewNamedProduct("Fan", null);
            fanProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            var instance = room.NewProductInstance(fanProduct);
            // The name field belongs to the fan instance's IProductName family, which later
            // becomes the source of the leader's formula.
            created = (viewId, instance.Id,
                new InstanceFieldId(instance.GetPredefinedFamilyOrThrow<IProductName>().Id, fieldIds.FromPredefinedFacade<IProductName, string>(name => name.Name)));
        }, TransactionDescription.AddingProduct));
        return created;
    }

    internal static ObjectId[] ModelSpace(CadEnvironment environment, CadDocumentCookie document)
    {
        using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
        using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
        // Returns the ids of the entities in model space at the time of the call; the block table
        // and model space are disposed on return.
        return modelSpace.Object.NewIterator().ToArray();
    }
}
