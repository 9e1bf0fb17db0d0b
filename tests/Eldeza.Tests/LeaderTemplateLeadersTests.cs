/*
 * Tests that adding a leader by a leader template puts it on an instance and shows it in the view,
 * and that erasing such leaders together from two views removes them without error. The first test
 * creates a template, gives the template's leader a fixed numerator text, and adds that leader on
 * a fan in a room's view through the command bus. It then checks the view's single template-leader
 * reference and polls the drawing opened on the host until that text is drawn. The second test
 * adds the template's leader in two room views and erases both in one repository transaction
 * through the erase handler. It then checks that no error was collected and no reference is left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.Editor.Basic.Reactors.Erasing;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// A leader template's leader added for an instance of a view: Eldeza.Editor.Basic.Reactors's leader template creation and its add leader by template
/// handler writing the reference and binding the leader's position, Eldeza.Bim.CacheControllers's leader template subscriber, Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate's leader template
/// controller and updater (Eldeza.ModelsRepository.FamiliesByTemplate's creator builds the leader on the instance that holds the template's families) filling the
/// view's leaders by leader template, which Eldeza.CadViewDocuments's refresher draws on the host.
/// </summary>
public sealed class LeaderTemplateLeadersTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets its own folder; the "N"
    /// format gives the Guid as 32 hex digits without dashes.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_leader_added_by_a_leader_template_on_an_instance_is_referenced_and_drawn_in_the_view_opened_on_the_host()
    {
        // The application is started on the folder before the project is opened; the project is
        // disposed first, then the application.
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // WaitAsync throws a TimeoutException if the command has not finished within 30 s, which
        // fails the test instead of letting it hang.
        var created = await client.ExecuteCommandAsync(new CreateLeaderTemplateCommand("Tag", LeaderType.Simple)).WaitAsync(TimeSpan.FromSeconds(30));
        // The command's output is the new template's id, read back below as a product.
        Assert.True(created.TryGetOutput(out var templateId));
        FamilyId templateLeader;
        ViewId templateView;
        InstanceFieldId numerator;
        // The read connection is scoped to this block, so it is released before the commands below
        // run.
        using (var read = repository.ReadConnection())
        {
            Assert.True(read.TryGetProduct(templateId, out var template));
            // Assert.Single fails unless the template has exactly one model view; that view is
            // where its leader lives.
            var view = Assert.Single(template.ModelViewsRead);
            templateView = view.Id;
            templateLeader = Assert.Single(view.GetPredefinedFamilies<ISimpleLeader>()).Id;
            var fieldIds = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project);
            // The field id pairs the template leader's family id with its NumeratorText field, the
            // target of the formula set below.
            numerator = new InstanceFieldId(templateLeader, fieldIds.FromPredefinedFacade<ISimpleLeader, string?>(l => l.NumeratorText));
        }

        // The template's leader shows its own text; the leader placed by it on the fan takes that text.
        var text = await client.ExecuteCommandAsync(new SetFormulaPropertyCommand(numerator, ConstantList<InstanceFieldId>.Empty, "'Supply'"))
            .WaitAsync(TimeSpan.FromSeconds(30));
        // Only success is checked; the output is discarded.
        Assert.True(text.TryGetOutput(out _));
        // A room's view holding a fan, and the template's leader added on the fan through Eldeza.Editor.Basic.Reactors's add leader by template handler.
        var (viewId, fan, _) = AddLeaderCadCommandTests.RoomWithFan(project);
        // Leader point and extension line end share (1.5 m, 2.5 m) with zero height.
        var position = new Position2D(ValueObjectsAccess.Meter.FromMeter(1.5), ValueObjectsAccess.Meter.FromMeter(2.5));
        await ProjectCommands.SendSucceeding(client, new AddLeaderByLeaderTemplateCommand(viewId, fan, templateView,
            new LeaderPositionParameters(position, position, Meter.Zero)));
        using (var read = repository.ReadConnection())
        {
            Assert.True(read.TryGetProductView(viewId, out var view));
            // Exactly one reference must exist in the room's view, and it names both the
            // template's leader and the fan it was added on.
            var reference = Assert.Single(view.GetPredefinedFacades<ITemplateLeaderReference>());
            Assert.Equal((templateLeader, fan), (reference.TemplateLeaderId, reference.ProductInstanceId));
        }

        var host = application.Host;
        // The view's drawing is activated, opened or created under "View1.dwg"; the test fails if
        // no document cookie comes back.
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        // Eldeza.CadViewDocuments's refresher draws the view's leaders by leader template with its other objects once Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate's updater has built them.
        await Poll.Until(() =>
        {
            // The work queued on the host's context is run before each check, so every check sees
            // what has been drawn so far.
            host.ContextExecutor.RunPending();
            return DrawnTexts(application, document).Contains("Supply");
        });

        // Closing the document must succeed before the application is disposed.
        Assert.True(host.DocManager.Close(document));
    }

    /// <summary>
    /// The texts the view's drawn objects draw, as the host draws its model space.
    /// </summary>
    private static List<string> DrawnTexts(StartedApplication application, CadDocumentCookie document)
    {
        // A plug-in environment is built afresh on each call from the application's lifetime and a
        // new host environment.
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        var draw = new RecordingWorldDraw();
        foreach (var drawn in AddLeaderCadCommandTests.ModelSpace(environment, document))
        {
            // Model-space objects that do not open as a SpaceRigidViewEntity are skipped without
            // drawing.
            if (environment.OpenCadObjectService.TryOpen(drawn, OpenMode.ForRead, out SpaceRigidViewEntity? entity))
            {
                // The cookie releases the opened entity once it has drawn.
                using (entity.ToCookie())
                {
                    entity.WorldDraw(draw);
                }
            }
        }

        // One recorder collects the texts of every entity, in model-space order.
        return draw.Texts;
    }

    [Fact]
    public async Task Leaders_by_a_leader_template_erased_together_from_two_views_are_removed_without_an_error()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The same template setup as the first test, without any text set on its leader.
        var created = await client.ExecuteCommandAsync(new CreateLeaderTemplateCommand("Tag", LeaderType.Simple)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(created.TryGetOutput(out var templateId));
        ViewId templateView;
        using (var read = repository.ReadConnection())
        {
            Assert.True(read.TryGetProduct(templateId, out var template));
            templateView = Assert.Single(template.ModelViewsRead).Id;
        }

        var position = new Position2D(ValueObjectsAccess.Meter.FromMeter(1), ValueObjectsAccess.Meter.FromMeter(2));
        // Two separate rooms, each with its own view and fan, so the erase below spans two views.
        var rooms = new[] { AddLeaderCadCommandTests.RoomWithFan(project), AddLeaderCadCommandTests.RoomWithFan(project) };
        foreach (var (view, fan, _) in rooms)
        {
            // Both leaders come from the same template view at the same position, one in each
            // room's view.
            await ProjectCommands.SendSucceeding(client, new AddLeaderByLeaderTemplateCommand(view, fan, templateView,
                new LeaderPositionParameters(position, position, Meter.Zero)));
        }

        // The handler adds any error it meets to this set; the test expects it to stay empty.
        var errors = new HashSet<EraseError>();
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // Each room's erase arguments carry the templated leader id made from the view's
            // single reference and that view's id. The exception stops the transaction body if a
            // view cannot be read. ToList builds both arguments before the handler changes
            // anything.
            var erased = rooms.Select(room => access.TryGetProductView(room.View, out var view)
                ? new EraseTemplateLeaderEventArgs(view.GetPredefinedFamilies<ITemplateLeaderReference>().Single().Facade().CreateTemplatedLeaderId(room.View), room.View)
                : throw new InvalidOperationException()).ToList();
            // Both erasures go to the handler in one call, inside the same transaction.
            new TemplateLeaderEraseEventHandler().Handle(erased, access, errors);
        }, TransactionDescription.RemovingFamily));

        Assert.Empty(errors);
        using var after = repository.ReadConnection();
        // A fresh read connection after the transaction must see every room's view with no
        // template-leader reference left.
        Assert.All(rooms, room => Assert.True(after.TryGetProductView(room.View, out var view) && !view.GetPredefinedFacades<ITemplateLeaderReference>().Any()));
    }

    public void Dispose()
    {
        // The folder is deleted only if the test created it.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
