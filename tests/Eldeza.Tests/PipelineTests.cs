using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eldeza.Container.Implementation;
using Eldeza.Functional;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BasicBlocks;
using Eldeza.Pipeline.Building;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// A pipeline built by the pipeline builder of the application lifetime built as Init builds it.
/// Run alone: the pipeline's workers and invalidation waves run on the thread pool, which the other
/// test classes' started applications keep busy.
/// </summary>
[Collection(nameof(PipelineTests))]
[CollectionDefinition(nameof(PipelineTests), DisableParallelization = true)]
public sealed class PipelineTests : IDisposable
{
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void After_an_outside_change_the_pipeline_rebuilds_only_the_changed_input()
    {
        using var application = new StartedApplication(_dataFolder);
        var builder = new Factory<IPipelineBuilder>().Create(application.Lifetime);
        var source = new Source();
        var sourceRegistration = builder.RegisterBlock<IConcurrentCalculationBlock<int, int>, int, int>(_ => source);
        var doubling = builder.RegisterBlock<Doubling, int, int>(
            context => new Doubling(context.DeclareDependency<IConcurrentCalculationBlock<int, int>, int, int>(sourceRegistration)));
        builder.RegisterNonPureBlock<ConcurrentTerminalBlock<int, int>, int, None>(
            context => new ConcurrentTerminalBlock<int, int>(context.DeclareDependency<Doubling, int, int>(doubling)),
            new[] { 1, 2, 3 });

        var controller = builder.Build(application.Lifetime);
        Assert.True(controller.WaitIdle(Timeout));
        source.Values[2] = 20;
        source.Changed = new[] { 2 };
        controller.NotifyExternalBlockChanged(new[] { sourceRegistration });
        Assert.True(controller.WaitIdle(Timeout));

        var built = controller.GetCalculationBlock(doubling).Built;
        Assert.Equal(new[] { 2 }, built[1]);
        Assert.Equal(new[] { 4, 40 }, built[2]);
        Assert.Equal(new[] { 6 }, built[3]);
    }

    [Fact]
    public void A_selection_through_a_taggable_dependency_is_not_rerun_when_its_source_rebuilds_to_an_equal_value()
    {
        using var application = new StartedApplication(_dataFolder);
        var builder = new Factory<IPipelineBuilder>().Create(application.Lifetime);
        var source = new Source();
        var sourceRegistration = builder.RegisterBlock<IConcurrentCalculationBlock<int, int>, int, int>(_ => source);
        var selected = new ConcurrentQueue<int>();
        var selection = builder.RegisterBlock<IConcurrentCalculationBlock<int, int>, int, int>(
            context => new ConcurrentSelectBlock<int, int, int>(
                context.DeclareTaggableDependency<IConcurrentCalculationBlock<int, int>, int, int>(sourceRegistration),
                value => { selected.Enqueue(value); return value; }));
        builder.RegisterNonPureBlock<ConcurrentTerminalBlock<int, int>, int, None>(
            context => new ConcurrentTerminalBlock<int, int>(context.DeclareDependency<IConcurrentCalculationBlock<int, int>, int, int>(selection)),
            new[] { 1, 2, 3 });
        var controller = builder.Build(application.Lifetime);
        Assert.True(controller.WaitIdle(Timeout));

        source.Changed = new[] { 2 };
        controller.NotifyExternalBlockChanged(new[] { sourceRegistration });
        Assert.True(controller.WaitIdle(Timeout));
        source.Values[2] = 20;
        controller.NotifyExternalBlockChanged(new[] { sourceRegistration });
        Assert.True(controller.WaitIdle(Timeout));

        Assert.Equal(new[] { 1, 2, 3, 20 }, selected.Order());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Outside data; the test says which inputs changed before it tells the pipeline.
    /// </summary>
    private sealed class Source : IConcurrentCalculationBlock<int, int>
    {
        public Dictionary<int, int> Values { get; } = new() { [1] = 1, [2] = 2, [3] = 3 };

        public int[] Changed { get; set; } = Array.Empty<int>();

        public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<int> invalidator)
            => invalidator.InvalidateOutputs(Changed);

        public int BuildData(int input, Optional<int> currentResult, IDependenciesEvaluator evaluator) => Values[input];

        public void AskForPrefetch(int input, IPrefetcher prefetcher)
        {
        }
    }

    /// <summary>
    /// Doubles the source and keeps, per input, what each of its builds gave.
    /// </summary>
    private sealed class Doubling(IDependency<IConcurrentCalculationBlock<int, int>> source) : IConcurrentCalculationBlock<int, int>
    {
        public ConcurrentDictionary<int, List<int>> Built { get; } = new();

        public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<int> invalidator)
            => invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs(source));

        public int BuildData(int input, Optional<int> currentResult, IDependenciesEvaluator evaluator)
        {
            var result = 2 * evaluator.GetData(source, input);
            Built.GetOrAdd(input, _ => new List<int>()).Add(result);
            return result;
        }

        public void AskForPrefetch(int input, IPrefetcher prefetcher) => prefetcher.AskForPrefetch(source, input);
    }
}
