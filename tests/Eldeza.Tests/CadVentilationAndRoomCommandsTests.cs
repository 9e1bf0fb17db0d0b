/*
 * Checks that room commands sent through the project's commands client change the repository as
 * the tests expect. Each test starts an application in its own temporary data folder and opens a
 * project. In one transaction it creates a product with a DWG view and a second product carrying
 * the room families. It then sends commands through the commands client and reads the resulting
 * instance back through a read connection. The first test checks the stored room data and the
 * offset applied to its outline. The second checks that a point removal is refused at three points
 * and that an added point is inserted. Dispose removes the folder once a test is done.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Room.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// The repository commands Eldeza.CadRoom.Commands's room commands send (Eldeza.Editor.Room.Events, their handlers Eldeza.Editor.Room.Reactors), answered by the open project's command
/// bus. (Eldeza.CadVentilation.Commands's linear volume command is run in VentilationCommandHandlersTests.)
/// </summary>
public sealed class CadVentilationAndRoomCommandsTests : IDisposable
{
    /// <summary>
    /// A new GUID in "N" form (32 hex digits, no hyphens) gives each test instance its own folder,
    /// so tests never share repository data.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_room_sent_with_the_window_s_and_prompts_answers_is_in_the_view_s_product_raised_by_its_offset()
    {
        using var application = new StartedApplication(_dataFolder);
        // Declared after the application, the project is disposed first, before the application it
        // was opened from.
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // These ids start as default and are filled inside the transaction lambda, which captures
        // them; they are only valid once the transaction has returned true.
        ModelId model = default, room = default;
        ViewId view = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            view = product.NewView<IProductSpaceDwgView>().Id;
            var roomProduct = access.NewProduct();
            // The room product gets both the IRoom family, whose facade is read back below, and a
            // space graphic model family.
            roomProduct.AddFamilyOrThrow<IRoom>();
            roomProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            (model, room) = (product.Id.ModelId, roomProduct.Id.ModelId);
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // Every point is built at z = 0, so any other z read back can only come from the command.
        Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));
        var height = Length.CreateOrThrow(Meter.FromMeter(3));

        // Offset 0.5 m with the boolean true; the outline is the triangle (0,0), (4,0), (4,3).
        var result = await client.ExecuteCommandAsync(new AddNewRoomCommand(model, room, view, "101", "Office", height, true,
            Meter.FromMeter(0.5), [At(0, 0), At(4, 0), At(4, 3)])).WaitAsync(TimeSpan.FromSeconds(30));

        // Any error text goes to Assert.Fail, so a refused command fails the test with its own
        // message; on success the out value is the new room instance.
        Assert.True(result.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out ProductInstanceId roomId));
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProductInstance(roomId, out var instance));
        var facade = instance.GetPredefinedFacadeOrThrow<IRoom>();
        Assert.Equal(("101", "Office", height), (facade.Number, facade.Name, facade.Height));
        // Index 2 is the third given point, At(4, 3): it comes back as (4, 3, 0.5), its z raised
        // from 0 by the 0.5 m offset.
        Assert.Equal(new Position3D(Meter.FromMeter(4), Meter.FromMeter(3), Meter.FromMeter(0.5)), facade.ReferencePoints[2]);
    }

    [Fact]
    public async Task A_room_s_outline_keeps_three_points_and_takes_an_added_point_on_its_nearest_edge()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ModelId model = default, room = default;
        ViewId view = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            view = product.NewView<IProductSpaceDwgView>().Id;
            var roomProduct = access.NewProduct();
            roomProduct.AddFamilyOrThrow<IRoom>();
            roomProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            (model, room) = (product.Id.ModelId, roomProduct.Id.ModelId);
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));
        // Unlike the first test, the boolean is false and the offset is 1 m; the outline again has
        // exactly three points.
        var added = await client.ExecuteCommandAsync(new AddNewRoomCommand(model, room, view, "1", "Hall", Length.CreateOrThrow(Meter.FromMeter(3)), false,
            Meter.FromMeter(1), [At(0, 0), At(4, 0), At(4, 3)])).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(added.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out ProductInstanceId roomId));
        var errors = new List<string>();

        // Removing (4,0) would leave two points, so this request is expected to be refused.
        var refused = await client.ExecuteCommandAsync(new RemovePointFromRoomCommand(roomId, At(4, 0))).WaitAsync(TimeSpan.FromSeconds(30));
        // For (2,-1), the edge (0,0)-(4,0) is 1 m away, the edge (4,3)-(0,0) is 2 m, and
        // (4,0)-(4,3) is about 2.24 m (to its end (4,0)). The nearest edge is therefore the first
        // one.
        var inserted = await client.ExecuteCommandAsync(new AddPointToRoomCommand(roomId, At(2, -1))).WaitAsync(TimeSpan.FromSeconds(30));

        // Both results report errors into the same list, so the single expected message below also
        // proves the insertion reported none.
        Assert.False(refused.TryGetAndHandleCommandOutput(errors.Add, out EmptyOutput _));
        Assert.True(inserted.TryGetAndHandleCommandOutput(errors.Add, out EmptyOutput _));
        Assert.Equal([Eldeza.Editor.Room.Reactors.Resources.Strings.RoomNeedsAtLeastThreePoints], errors);
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProductInstance(roomId, out var instance));
        // The point goes between (0,0) and (4,0), and the refused removal left (4,0) in place.
        // With the boolean false, all points keep z = 0 despite the 1 m offset.
        Assert.Equal([At(0, 0), At(2, -1), At(4, 0), At(4, 3)], instance.GetPredefinedFacadeOrThrow<IRoom>().ReferencePoints);
    }

    public void Dispose()
    {
        // The folder may not exist if the test failed before anything was written.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
