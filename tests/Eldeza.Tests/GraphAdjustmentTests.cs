using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Graph.Adjusting;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 068: in an open project, the grip point adapter the project lifetime hands out moves the grip of a family
/// through the grip provider of its facade type.
/// </summary>
public sealed class GraphAdjustmentTests : IDisposable
{
    private static readonly Meter One = ValueObjectsAccess.Meter.FromMeter(1);

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Dragging_a_linear_axis_s_second_grip_moves_its_last_interpolation_point_in_the_model()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var adapter = new Factory<IConcurrentGripPointAdapter>().Create(project);
        var axisId = default(FamilyId);
        Assert.True(repository.TryExecuteTransaction(access => { access.NewProduct().TryAddPredefinedFamily<IAxis>(out var axis); axisId = axis.Id; },
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));

        var moved = false;
        Assert.True(repository.TryExecuteTransaction(access => moved = adapter.TryMoveGripPoint(access, axisId, 1, new SpaceVector(One, Meter.Zero, Meter.Zero)),
            new TransactionInfo(TransactionDescription.ObjectMoving, TransactionMode.Default)));

        using var read = repository.ReadConnection();
        Assert.True(moved);
        Assert.True(((IReadOnlyProductInstanceComposition)read.GetProducts().Single()).TryGetPredefinedFacade<IAxis>(out var movedAxis));
        Assert.Equal([Position3D.Zero, new Position3D(One, Meter.Zero, One)], movedAxis.InterpolationPoints);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
