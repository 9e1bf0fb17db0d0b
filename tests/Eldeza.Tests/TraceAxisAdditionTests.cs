using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.TraceAxis;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Eldeza.Tests.ProjectCommands;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Strings = Eldeza.Editor.Basic.Reactors.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's add trace axis command: its method names WPF's message box types (the warning it shows when the axis is refused),
/// so it does not load where WPF does not; followed through its code, its line jig ends in the command below, which the
/// project's command bus hands to Eldeza.Editor.Basic.Reactors's handler.
/// </summary>
public sealed class TraceAxisAdditionTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_line_the_command_takes_is_the_product_s_trace_axis_and_a_second_axis_is_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var product = NewModelProduct(project, "Duct");
        Position3D[] line = [new(Meter.FromMeter(0), Meter.FromMeter(0), Meter.FromMeter(0)), new(Meter.FromMeter(2), Meter.FromMeter(0), Meter.FromMeter(0))];

        // The command as the line jig builds it: the view's product, no transformation, the jig's interpolation and points.
        var added = await Client(project).ExecuteCommandAsync(new AddTraceAxisCommand(product, TransformationMatrix.Identity, TraceSegmentInterpolation.Linear, line));
        var second = await Client(project).ExecuteCommandAsync(new AddTraceAxisCommand(product, TransformationMatrix.Identity, TraceSegmentInterpolation.Linear, line));

        Output(added);
        Assert.True(second.TryGetFallibleCommandOutput(out var errors, out _) is false);
        Assert.Equal([Strings.ComponentCanHaveOnlyOneAxis], errors);
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProduct(product, out var written));
        Assert.True(written.TryGetPredefinedFacade<IAxis>(out var axis));
        Assert.Equal(TraceSegmentInterpolation.Linear, axis.TraceSegmentInterpolation);
        Assert.Equal(line, axis.InterpolationPoints);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
