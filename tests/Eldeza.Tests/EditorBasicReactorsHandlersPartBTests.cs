using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Moving;
using Eldeza.Editor.Basic.Events.Rotating;
using Eldeza.Editor.Basic.Events.UndoRedo;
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

namespace Eldeza.Tests;

/// <summary>
/// 205's move, rotate and undo/redo handlers (Moving/, Rotating/, UndoRedo/), answering the command bus of a project
/// opened in the started application: the repository side of placing, moving and turning a product instance.
/// </summary>
public sealed class EditorBasicReactorsHandlersPartBTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_placed_instance_is_moved_the_move_is_undone_and_redone_and_the_instance_is_turned_about_its_connection_point()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductInstanceId fan = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var fanProduct = access.NewProduct();
            fanProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            fanProduct.AddFamilyOrThrow<ISpaceConnectionPoint>();
            fan = access.NewProduct().NewProductInstance(fanProduct).Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var target = new Position3D(Meter.FromMeter(1), Meter.FromMeter(2), Meter.FromMeter(0));
        var move = new TransformationMatrixStruct(target, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);

        await Send(client, new MoveSpaceObjectCommand(ConstantList.Create(new MoveSpaceObjectEventArgs(new ProductInstanceOrFamilyId(fan), move))));
        var moved = Transformation(repository, fan);
        await Send(client, new RepositoryUndoCommand());
        var undone = Transformation(repository, fan);
        await Send(client, new RepositoryRedoCommand());
        var redone = Transformation(repository, fan);
        await Send(client, new RotateAroundConnectionPointCommand(fan, target, Angle.HalfPi));
        var turned = Transformation(repository, fan);

        Assert.Equal((target, Position3D.Zero, target, target), (moved.Translation, undone.Translation, redone.Translation, turned.Translation));
        Assert.Equal((0, 1, 1), (Math.Round(turned.XAxis.X, 9), Math.Round(Math.Abs(turned.XAxis.Y), 9), Math.Round(turned.ZAxis.Z, 9)));
    }

    private static async Task Send(IConcurrentRepositoryCommandsClient client, IFallibleRepositoryCommand<EmptyOutput> command)
    {
        var result = await client.ExecuteCommandAsync(command).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(result.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
    }

    private static TransformationMatrix Transformation(IConcurrentRepository repository, ProductInstanceId id)
    {
        using var read = repository.ReadConnection(false);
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
