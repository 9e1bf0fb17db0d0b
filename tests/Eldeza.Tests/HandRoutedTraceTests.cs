using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Pipe.Events;
using Eldeza.Editor.Pipe.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// A duct trace routed by hand, segment by segment, from given points: Eldeza.CadManualTraceRouting.Commands's <c>ELDEZA_ADDTRACE</c> sends
/// <see cref="InsertNextTraceSegmentCommand"/> through the project's command bus, each segment starting from the
/// connection the previous one answered; Eldeza.Editor.Pipe.Reactors's handler plans it on Eldeza.ServerUtils's calculators and inserts the fitting, the
/// straight segment (a repeater of the duct product on the points given) and merges a straight continuation.
/// </summary>
public sealed class HandRoutedTraceTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_trace_routed_by_hand_turning_at_a_point_holds_both_segments_and_the_elbow_between_them()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (repository, client, model) = await ClosingTraceSegmentTests.Seed(project);

        var first = await Insert(client, model, None, null, At(0, 0), At(3, 0));
        var second = await Insert(client, model, ConstantSet.Create(model.Elbow), Continued(first), At(3, 0), At(3, 3));

        var end = Continued(second).Center;
        Assert.True(end.Equals(At(3, 3), Prisarix.Common.InternationalSystemOfUnits.Meter.Epsilon), $"{end}");
        var products = AutomaticallyRouteTraceCadCommandTests.NestedProducts(repository, model);
        Assert.Equal(3, products.Length);
        Assert.Single(products, product => product == model.Elbow);
    }

    [Fact]
    public async Task A_turn_with_no_joint_element_allowed_is_refused_and_a_straight_continuation_is_merged_into_the_segment_before()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (repository, client, model) = await ClosingTraceSegmentTests.Seed(project);
        var first = Continued(await Insert(client, model, None, null, At(0, 0), At(3, 0)));

        var turn = await Insert(client, model, None, first, At(3, 0), At(3, 3));
        var straight = await Insert(client, model, None, first, At(3, 0), At(5, 0));

        Assert.False(turn.TryGetFallibleCommandOutput(out var errors, out _));
        Assert.Equal(new[] { Strings.CanNotPlaceTheTraceSegment }, errors);
        Continued(straight);
        Assert.Single(AutomaticallyRouteTraceCadCommandTests.NestedProducts(repository, model));
    }


    private static readonly ConstantSet<ModelId> None = ConstantSet<ModelId>.Empty;

    /// <summary>
    /// The segment's command as Eldeza.CadManualTraceRouting.Commands's <c>ManuallyRouteTraceCadCommand</c> builds it (a whitelist of the one joint element
    /// chosen or of none, the previous connection answered, the axis from the points given, the view's system).
    /// </summary>
    private static Task<ICommandResult<IFallibleCommandOutput<InsertedTraceSegmentData>>> Insert(IConcurrentRepositoryCommandsClient client,
        ClosingTraceSegmentTests.Model model, ConstantSet<ModelId> allowed, TraceConnectionPointParameters? previous, Position3D start, Position3D end) =>
        client.ExecuteCommandAsync(new InsertNextTraceSegmentCommand(model.Host, model.View, JointElementProductsWhitelist.CreateAllowingGiven(allowed),
                previous, model.Duct, new TraceAxisPlacement(start, end, TraceAxisKind.MiddleCenter, null),
                new TraceSystemAndConstruction(ProductId.Empty, ProductInstanceId.Empty)))
            .WaitAsync(TimeSpan.FromSeconds(30));

    private static TraceConnectionPointParameters Continued(ICommandResult<IFallibleCommandOutput<InsertedTraceSegmentData>> result)
    {
        Assert.True(result.TryGetFallibleCommandOutput(out var errors, out var output), string.Join("; ", errors));
        return output.InsertedTraceConnection;
    }

    private static Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
