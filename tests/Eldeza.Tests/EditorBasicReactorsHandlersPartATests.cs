/*
 * Two tests that open a project, build products directly in a repository transaction, and then
 * send commands through the repository commands client, waiting at most 30 seconds for each. The
 * first inserts a level instance with AddLevelCommand, erases it with EraseObjectsCommand, then
 * undoes and redoes through the repository's undo/redo transaction, recording after each step
 * whether the instance still exists. The second sends a single erase that holds a nested instance
 * path, an unknown id and an erasable instance, and checks both the combined error text and what
 * was actually erased. Exists looks the instance up among the nested instances of its top product.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.Editor.Basic.Events.Levels;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Editor.Basic.Reactors's insert and erase handlers answering the command bus of a project opened in the started application: an
/// instance inserted by the level command, erased by the erase command, the erase undone and redone; an erase of
/// objects that cannot be erased answers their errors and keeps what it did erase.
/// </summary>
public sealed class EditorBasicReactorsHandlersPartATests : IDisposable
{
    /// <summary>
    /// Unique per test instance, so the tests never share repository files.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_inserted_instance_is_erased_and_the_erase_is_undone_and_redone()
    {
        // Using declarations dispose in reverse order, so the project lifetime ends before the
        // application does.
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // These ids are assigned inside the transaction lambda and stay default if it does not
        // run.
        ModelId model = default, level = default;
        ViewId view = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // The target product gets a space DWG view, which AddLevelCommand is given as the view
            // to place the level in.
            var product = access.NewProduct();
            view = product.NewView<IProductSpaceDwgView>().Id;
            // The level product carries both the ILevel and ISpaceGraphicModel families.
            var levelProduct = access.NewProduct();
            levelProduct.AddFamilyOrThrow<ILevel>();
            levelProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            (model, level) = (product.Id.ModelId, levelProduct.Id.ModelId);
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        var inserted = await client.ExecuteCommandAsync(new AddLevelCommand(model, level, view, TransformationMatrix.Identity, "1", "Ground floor"))
            .WaitAsync(TimeSpan.FromSeconds(30));
        // Any error fails the test through the handler; on success the output is the new
        // instance's id.
        Assert.True(inserted.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out ProductInstanceId instance));
        var erased = await client.ExecuteCommandAsync(new EraseObjectsCommand(ConstantList.Create<EraseEventArgs>(new EraseProductInstanceEventArgs(instance))))
            .WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(erased.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        // Expected states after the erase, the undo and the redo are false, true, false: undoing
        // the erase brings the instance back.
        var states = new List<bool> { Exists(repository, instance) };
        // Undo and redo run on the repository itself, not through the command bus.
        Assert.True(repository.TryExecuteUndoRedoTransaction(connection => connection.Undo()));
        states.Add(Exists(repository, instance));
        Assert.True(repository.TryExecuteUndoRedoTransaction(connection => connection.Redo()));
        states.Add(Exists(repository, instance));
        Assert.Equal([false, true, false], states);
    }

    [Fact]
    public async Task An_erase_of_a_nested_and_a_missing_instance_answers_both_errors_and_keeps_the_erase_of_the_rest()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductInstanceId fanInRoom = default, roomInBuilding = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var fan = access.NewProduct();
            var room = access.NewProduct();
            // The fan is placed in the room, and the room is then placed in a separate product, so
            // the fan can be reached through the room instance.
            fanInRoom = room.NewProductInstance(fan).Id;
            roomInBuilding = access.NewProduct().NewProductInstance(room).Id;
        }, TransactionDescription.AddingProduct));
        // Three erase requests: the fan addressed through the room's placement, an id with a new
        // random object id in the same model as the fan's top object, and the room placement
        // itself.
        var command = new EraseObjectsCommand(ConstantList.Create<EraseEventArgs>(
            new EraseProductInstanceEventArgs(fanInRoom.AppendToTop(roomInBuilding.ToContextId())),
            new EraseProductInstanceEventArgs(new ProductInstanceId(new RepositoryObjectId(fanInRoom.TopObjectId.ModelId, new ModelObjectId(Guid.NewGuid())))),
            new EraseProductInstanceEventArgs(roomInBuilding)));
        var errors = new List<string>();

        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(command).WaitAsync(TimeSpan.FromSeconds(30));

        // The result is false because not every object was erased, and errors.Add collects each
        // reported message.
        Assert.False(result.TryGetAndHandleCommandOutput(errors.Add, out EmptyOutput _));
        // A single message covers both failures, the not-editable one first and the not-found one
        // second, joined by ", ".
        Assert.Equal([Strings.CommandWasNotExecutedForAllObjects(command.Name,
            Strings.OneOrMoreSelectedObjectsAreNotEditable + ", " + Strings.OneOrMoreSelectedObjectsNotFound)], errors);
        // The fan, which was refused, still exists, while the room placement is gone, so the erase
        // kept its successful part.
        Assert.Equal((true, false), (Exists(repository, fanInRoom), Exists(repository, roomInBuilding)));
    }

    private static bool Exists(IConcurrentRepository repository, ProductInstanceId instance)
    {
        using var read = repository.ReadConnection(false);
        // Yields false when the top product is not found, and also when the product exists but
        // holds no nested instance with this id.
        return read.TryGetProduct(instance.TopObjectId.ModelId, out var product) && product.NestedInstances.Any(nested => nested.Id == instance);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
