using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Griping;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// A product instance's grip dragged as 164's collector sends it: <see cref="GripObjectMoveCommand"/> through the
/// project's command bus, answered by 205's handler over 086's grips movers. (The associative move that stretches the
/// connected duct is <see cref="GripAssociativeMoveSessionTests"/>'.)
/// </summary>
public sealed class GripObjectMoveTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_elbow_between_two_ducts_dragged_by_its_grip_is_moved_by_the_grip_s_offset()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (repository, client, model) = await ClosingTraceSegmentTests.Seed(project);
        var first = await Insert(client, model, ConstantSet<ModelId>.Empty, null, At(0, 0), At(3, 0));
        Assert.True(first.TryGetFallibleCommandOutput(out var errors, out var firstSegment), string.Join("; ", errors));
        await Insert(client, model, ConstantSet.Create(model.Elbow), firstSegment.InsertedTraceConnection, At(3, 0), At(3, 3));
        var (elbow, placed) = Elbow(repository, model);

        var offset = new SpaceVector(Meter.FromMeter(0), Meter.FromMeter(0), Meter.FromMeter(1));
        var moved = await client.ExecuteCommandAsync(new GripObjectMoveCommand(ConstantList.Create(new GripSpaceObjectMovedEventArgs(
                new ProductInstanceOrFamilyId(elbow), model.View, offset, ConstantList.Create(new InstanceGrip(elbow.AsUntyped(), 0, placed, GripMode.Translation))))))
            .WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(moved.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        Assert.Equal(placed + offset, Elbow(repository, model).Position);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static (ProductInstanceId Id, Position3D Position) Elbow(IConcurrentRepository repository, ClosingTraceSegmentTests.Model model)
    {
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model.Host, out var host));
        var elbow = ((IReadOnlyProductInstanceComposition)host).NestedInstances.Single(instance => instance.Product.Id.ModelId == model.Elbow);
        return (elbow.Id, elbow.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation.Translation);
    }

    private static Task<ICommandResult<IFallibleCommandOutput<InsertedTraceSegmentData>>> Insert(IConcurrentRepositoryCommandsClient client,
        ClosingTraceSegmentTests.Model model, ConstantSet<ModelId> allowed, TraceConnectionPointParameters? previous, Position3D start, Position3D end) =>
        client.ExecuteCommandAsync(new InsertNextTraceSegmentCommand(model.Host, model.View, JointElementProductsWhitelist.CreateAllowingGiven(allowed),
                previous, model.Duct, new TraceAxisPlacement(start, end, TraceAxisKind.MiddleCenter, null),
                new TraceSystemAndConstruction(ProductId.Empty, ProductInstanceId.Empty)))
            .WaitAsync(TimeSpan.FromSeconds(30));

    private static Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));
}
