/*
 * Two tests of turning a placed instance through the command bus. PlaceFan builds a product with
 * graphic model and connection point families, places it in a new product, and sets the
 * placement's transformation to a given point with the unit axes. The first test turns the
 * placement a quarter turn about that point, then sends undo and redo commands, reading the
 * transformation after each. The second collects the single error string of each refused command:
 * undo and redo on a fresh project, a turn of the empty id, and a turn about the origin.
 * SendSucceeding and Errors are imported statically from ProjectCommands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Rotating;
using Eldeza.Editor.Basic.Events.UndoRedo;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Editor.Basic.Reactors's rotate and undo/redo handlers (Rotating/, UndoRedo/), answering the command bus of a project opened in the
/// started application: the repository side of turning a placed product instance.
/// </summary>
public sealed class EditorBasicReactorsHandlersPartBTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_placed_instance_is_turned_about_its_connection_point_and_the_turn_is_undone_and_redone()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The point (1, 2, 0) m is both the placement's translation and the pivot of the turn.
        var point = new Position3D(Meter.FromMeter(1), Meter.FromMeter(2), Meter.FromMeter(0));
        var fan = PlaceFan(repository, point);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        // Because the pivot equals the translation, the quarter turn changes the axes but leaves
        // the translation where it was.
        await SendSucceeding(client, new RotateAroundConnectionPointCommand(fan, point, Angle.HalfPi));
        var turned = Transformation(repository, fan);
        await SendSucceeding(client, new RepositoryUndoCommand());
        var undone = Transformation(repository, fan);
        await SendSucceeding(client, new RepositoryRedoCommand());
        var redone = Transformation(repository, fan);

        Assert.Equal((point, point, point), (turned.Translation, undone.Translation, redone.Translation));
        // After a quarter turn the X axis has X ≈ 0 and |Y| ≈ 1, and Z stays 1, so the turn is
        // about the vertical. Rounding to 9 places absorbs floating error, and Abs leaves the
        // direction of the turn unchecked.
        Assert.Equal((0, 1, 1), (Math.Round(turned.XAxis.X, 9), Math.Round(Math.Abs(turned.XAxis.Y), 9), Math.Round(turned.ZAxis.Z, 9)));
        // Undo restores the unit X axis and redo restores the turned axis.
        Assert.Equal((Vector3.XAxis, turned.XAxis), (undone.XAxis, redone.XAxis));
    }

    [Fact]
    public async Task Undo_and_redo_with_nothing_to_do_and_a_turn_of_a_missing_instance_or_about_no_connection_point_are_refused_with_their_errors()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // Sent before PlaceFan, because placing the fan would leave a transaction on the undo
        // stack.
        var undo = await Errors(client, new RepositoryUndoCommand());
        var redo = await Errors(client, new RepositoryRedoCommand());
        var point = new Position3D(Meter.FromMeter(1), Meter.FromMeter(2), Meter.FromMeter(0));
        var fan = PlaceFan(repository, point);

        // The empty id names no instance and gets NoComponentInstanceSelected.
        var missing = await Errors(client, new RotateAroundConnectionPointCommand(ProductInstanceId.Empty, point, Angle.HalfPi));
        // A turn about the origin instead of (1, 2, 0) gets NoConnectionPointSelected.
        var elsewhere = await Errors(client, new RotateAroundConnectionPointCommand(fan, Position3D.Zero, Angle.HalfPi));

        Assert.Equal([Strings.NothingToUndo, Strings.NothingToRedo, Strings.NoComponentInstanceSelected, Strings.NoConnectionPointSelected],
            new[] { undo, redo, missing, elsewhere });
        // The refused turns leave the fan's X axis unchanged.
        Assert.Equal(Vector3.XAxis, Transformation(repository, fan).XAxis);
    }

    private static ProductInstanceId PlaceFan(IConcurrentRepository repository, Position3D point)
    {
        ProductInstanceId fan = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var fanProduct = access.NewProduct();
            fanProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            fanProduct.AddFamilyOrThrow<ISpaceConnectionPoint>();
            var instance = access.NewProduct().NewProductInstance(fanProduct);
            // The translation is the given point and the axes are the unit X, Y and Z, so the
            // placement starts unturned.
            instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                .SetProperty(model => model.Transformation, new TransformationMatrix(point, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
            fan = instance.Id;
        }, TransactionDescription.AddingProduct));
        return fan;
    }

    internal static TransformationMatrix Transformation(IConcurrentRepository repository, ProductInstanceId id)
    {
        using var read = repository.ReadConnection(false);
        // Fails the test if the instance is not found, and otherwise returns its graphic model
        // transformation.
        Assert.True(read.TryGetProductInstance(id, out var instance));
        return instance.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation;
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
