/*
 * Checks that the room add point and remove point commands, typed on a project view's drawing,
 * each end with the room must be selected message when the selected object is not a room. One
 * transaction creates a product with a space view and a level family. The client repository is
 * then polled until the view's data arrives, and the view is opened as a drawing. The host's
 * pending work is run until model space holds an object. That object is selected, and both
 * commands are invoked in turn, comparing only the transcript lines each one adds.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadViewDocuments;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.CadInterop.Objects.Primitives;
using Xunit;
using RoomStrings = Eldeza.CadRoom.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadRoom.Commands's add point and remove point room commands typed on the host's command table while a project's view is open as a
/// drawing: Eldeza.CadCommands.Implementation's register hands them the view's parameters, Eldeza.CadCommands's model validator lets them run, and a picked object
/// that draws no room ends them with a message, the repository untouched.
/// </summary>
public sealed class CadRoomHostCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_room_point_commands_typed_on_an_open_view_s_drawing_refuse_a_picked_level_as_no_room()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // This is set inside the transaction callback so that the view's id can be used after the
        // transaction.
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Floor", null);
            viewId = ViewEntitiesPasteTests.NewSpaceView(product, "View1").Id;
            Assert.True(product.TryAddPredefinedFamily<ILevel>(out _));
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // Waits until a product in the client repository's data lists this view with its data
        // present. SpinUntil returns false after 20 seconds, and the assertion then fails.
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsData().Products.Any(p => p.TryGetData(out var data) &&
            data.Views.Any(v => new ViewId(v.Id).Equals(viewId) && v.TryGetData(out _))), TimeSpan.FromSeconds(20)));
        var host = application.Host;
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        // This environment is built from the application's lifetime and is only used here to open
        // the block table and model space.
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(host.CreateEnvironment());
        ObjectId[] drawn = [];
        // Polls up to 400 times, 50 ms apart (about 20 seconds), running the host's queued context
        // work on each pass so that drawing can reach model space. The loop stops at the first
        // pass that finds any object.
        for (var i = 0; i < 400 && drawn.Length == 0; i++)
        {
            Thread.Sleep(50);
            host.ContextExecutor.RunPending();
            // The block table and model space are opened and disposed again on every pass, so each
            // read is a fresh one.
            using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
            using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
            drawn = modelSpace.Object.NewIterator().ToArray();
        }

        // Assert.Single fails unless exactly one object was drawn. That object, the level's
        // drawing, becomes the only selected item.
        document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(Assert.Single(drawn), [])]));

        // Both commands face the same selection and get the same expectation: exactly one new
        // transcript line, the room must be selected message.
        foreach (var name in new[] { "ELDEZA_ADDPOINTTOROOM", "ELDEZA_REMOVEPOINTFROMROOM" })
        {
            // The transcript count is taken before each call, so Skip(before) keeps only that
            // command's lines. This stops the first command's message from counting against the
            // second.
            var before = host.InputManager.Transcript.Count;
            host.CadCommandManager.Invoke("ELDEZA_COMMON", name, host.CreateEnvironment(), document);
            Assert.Equal([RoomStrings.RoomMustBeSelected], host.InputManager.Transcript.Skip(before));
        }

        Assert.True(host.DocManager.Close(document));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
