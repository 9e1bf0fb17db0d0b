/*
 * Tests the pipeline in two ways. The first two tests register an outside source block, a block
 * built on it and a terminal block over inputs 1, 2 and 3. They build the pipeline with the
 * started application's lifetime, wait for it to go idle, report an outside change and wait again
 * before checking what was rebuilt. The third test drives an aggregation block by hand. It
 * supplies its own evaluator, changed-inputs provider and invalidator, so that a rebuild started
 * from inside the invalidation callback can be checked. Each test instance gets its own temporary
 * data folder, which Dispose deletes.
 */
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
    /// <summary>
    /// Bounds each WaitIdle call; a pipeline that does not go idle in time fails the assertion
    /// instead of hanging the test.
    /// </summary>
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets a fresh folder with a random
    /// name.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void After_an_outside_change_the_pipeline_rebuilds_only_the_changed_input()
    {
        // Disposed at the end of the test, after the pipeline built on its lifetime has been used.
        using var application = new StartedApplication(_dataFolder);
        var builder = new Factory<IPipelineBuilder>().Create(application.Lifetime);
        var source = new Source();
        // The source is registered by its interface and handed back as the given instance, so the
        // test can change its values and its changed set from outside.
        var sourceRegistration = builder.RegisterBlock<IConcurrentCalculationBlock<int, int>, int, int>(_ => source);
        var doubling = builder.RegisterBlock<Doubling, int, int>(
            context => new Doubling(context.DeclareDependency<IConcurrentCalculationBlock<int, int>, int, int>(sourceRegistration)));
        // Only this non-pure terminal block names the inputs 1, 2 and 3; building them pulls the
        // same inputs through the doubling block and the source.
        builder.RegisterNonPureBlock<ConcurrentTerminalBlock<int, int>, int, None>(
            context => new ConcurrentTerminalBlock<int, int>(context.DeclareDependency<Doubling, int, int>(doubling)),
            new[] { 1, 2, 3 });

        var controller = builder.Build(application.Lifetime);
        // The first wave builds each input once: the doubling block records 2, 4 and 6.
        Assert.True(controller.WaitIdle(Timeout));
        source.Values[2] = 20;
        source.Changed = new[] { 2 };
        // The source reports only input 2 as changed, so the doubling block gets {2} from the
        // provider and invalidates only that output.
        controller.NotifyExternalBlockChanged(new[] { sourceRegistration });
        Assert.True(controller.WaitIdle(Timeout));

        // Input 2 was built twice (2×2 = 4, then 2×20 = 40), while inputs 1 and 3 keep their
        // single first build.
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
        // Concurrent because the selection function runs on pool workers.
        var selected = new ConcurrentQueue<int>();
        // The selection reads the source through a taggable dependency and records every value it
        // is run with.
        var selection = builder.RegisterBlock<IConcurrentCalculationBlock<int, int>, int, int>(
            context => new ConcurrentSelectBlock<int, int, int>(
                context.DeclareTaggableDependency<IConcurrentCalculationBlock<int, int>, int, int>(sourceRegistration),
                value => { selected.Enqueue(value); return value; }));
        builder.RegisterNonPureBlock<ConcurrentTerminalBlock<int, int>, int, None>(
            context => new ConcurrentTerminalBlock<int, int>(context.DeclareDependency<IConcurrentCalculationBlock<int, int>, int, int>(selection)),
            new[] { 1, 2, 3 });
        var controller = builder.Build(application.Lifetime);
        Assert.True(controller.WaitIdle(Timeout));

        // Input 2 is marked changed, but its value stays 2, so the source rebuilds to an equal
        // value.
        source.Changed = new[] { 2 };
        controller.NotifyExternalBlockChanged(new[] { sourceRegistration });
        Assert.True(controller.WaitIdle(Timeout));
        // The changed set is still {2}; this time the source rebuilds input 2 to 20.
        source.Values[2] = 20;
        controller.NotifyExternalBlockChanged(new[] { sourceRegistration });
        Assert.True(controller.WaitIdle(Timeout));

        // Sorted because the builds run in no fixed order. Value 2 appears only once, so the equal
        // rebuild did not rerun the selection; the 20 comes from the second notification.
        Assert.Equal(new[] { 1, 2, 3, 20 }, selected.Order());
    }

    [Fact]
    public void An_aggregation_built_right_after_a_member_change_invalidates_it_takes_the_changed_value()
    {
        // 300 members, each valued at ten times itself (member 5 is 50).
        var members = Enumerable.Range(0, 300).ToArray();
        var values = members.ToDictionary(member => member, member => member * 10);
        var (memberList, memberValue) = (new Dependency<IConcurrentCalculationBlock<int, IReadOnlyCollection<int>>>(), new Dependency<IConcurrentCalculationBlock<int, Optional<int>>>());
        var aggregation = new Aggregation(memberList, memberValue);
        // For the member-list dependency the evaluator gives all 300 members whatever the input;
        // for any other dependency it gives the member's current value from the dictionary.
        var evaluator = new Evaluator(dependency => ReferenceEquals(dependency, memberList), _ => members, member => values[member]);
        // The first build of input 1 contains 50 for member 5.
        var result = aggregation.BuildData(1, Optional<IReadOnlyCollection<int>>.None, evaluator);
        // Starts as the first result, so the test fails if the invalidator never rebuilds input 1.
        IReadOnlyCollection<int> rebuilt = result;

        // Changed before the invalidation, so a rebuild that reads member values afresh sees -1.
        values[5] = -1;
        // The build the invalidation of input 1 lets run at once on another worker.
        aggregation.InvalidateInput(new ChangedMembers(memberValue, new[] { 5 }), evaluator,
            new Invalidator(inputs => { if (inputs.Contains(1)) rebuilt = aggregation.BuildData(1, new Optional<IReadOnlyCollection<int>>(result), evaluator); }));

        // The rebuild got the current result as its starting point, so these two checks show it
        // took -1 for member 5 rather than keeping the old 50.
        Assert.Contains(-1, rebuilt);
        Assert.DoesNotContain(50, rebuilt);
    }

    /// <summary>
    /// Deletes the folder only if the started application created it.
    /// </summary>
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
        /// <summary>
        /// Only inputs 1 to 3 have entries; building any other input throws from the dictionary
        /// lookup.
        /// </summary>
        public Dictionary<int, int> Values { get; } = new() { [1] = 1, [2] = 2, [3] = 3 };

        /// <summary>
        /// Set by the test before each notification; the pipeline reads it only through
        /// InvalidateInput.
        /// </summary>
        public int[] Changed { get; set; } = Array.Empty<int>();

        /// <summary>
        /// Ignores the provider and the evaluator: the source has no dependencies, so the inputs
        /// the test names are the only ones it invalidates.
        /// </summary>
        public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<int> invalidator)
            => invalidator.InvalidateOutputs(Changed);

        public int BuildData(int input, Optional<int> currentResult, IDependenciesEvaluator evaluator) => Values[input];

        /// <summary>
        /// Nothing to prefetch, since the source reads no dependency.
        /// </summary>
        public void AskForPrefetch(int input, IPrefetcher prefetcher)
        {
        }
    }

    /// <summary>
    /// Doubles the source and keeps, per input, what each of its builds gave.
    /// </summary>
    private sealed class Doubling(IDependency<IConcurrentCalculationBlock<int, int>> source) : IConcurrentCalculationBlock<int, int>
    {
        /// <summary>
        /// Keyed by input; each list keeps that input's results in the order the builds added them,
        /// so a rebuild shows up as a second entry.
        /// </summary>
        public ConcurrentDictionary<int, List<int>> Built { get; } = new();

        /// <summary>
        /// Invalidates exactly the inputs whose source output changed, and no others.
        /// </summary>
        public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<int> invalidator)
            => invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs(source));

        public int BuildData(int input, Optional<int> currentResult, IDependenciesEvaluator evaluator)
        {
            var result = 2 * evaluator.GetData(source, input);
            Built.GetOrAdd(input, _ => new List<int>()).Add(result);
            return result;
        }

        /// <summary>
        /// Asks for the same source input that BuildData will read.
        /// </summary>
        public void AskForPrefetch(int input, IPrefetcher prefetcher) => prefetcher.AskForPrefetch(source, input);
    }

    /// <summary>
    /// Aggregates the values of the members of an input.
    /// </summary>
    private sealed class Aggregation(IDependency<IConcurrentCalculationBlock<int, IReadOnlyCollection<int>>> members,
        IDependency<IConcurrentCalculationBlock<int, Optional<int>>> values)
        : ConcurrentListAggregationBlock<int, int, int>(members, values, _ => new[] { 1 });

    /// <summary>
    /// Empty marker; the evaluator and the changed-members provider tell dependencies apart only by
    /// reference.
    /// </summary>
    private sealed class Dependency<TBlock> : IDependency<TBlock>;

    /// <summary>
    /// Gives the members of an input from the members dependency and the value of a member from any other.
    /// </summary>
    private sealed class Evaluator(Func<IDependency, bool> isMembers, Func<int, IReadOnlyCollection<int>> members, Func<int, int> value) : IDependenciesEvaluator
    {
        /// <summary>
        /// Casts through object because the generic signature cannot be narrowed. It works only
        /// with int inputs, with member lists for the members dependency and with
        /// Optional&lt;int&gt; values for any other.
        /// </summary>
        public TOutput GetData<TInput, TOutput>(IDependency<IConcurrentCalculationBlock<TInput, TOutput>> dependency, TInput input) =>
            isMembers(dependency) ? (TOutput)(object)members((int)(object)input!) : (TOutput)(object)new Optional<int>(value((int)(object)input!));

        /// <summary>
        /// The overload for dependencies with updated state throws, so a call to it fails the test.
        /// </summary>
        public (TOutput result, bool outputUpdated) GetData<TInput, TOutput>(IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, TOutput>> dependency, TInput input) =>
            throw new NotSupportedException();
    }

    /// <summary>
    /// Reports the given members of one dependency as changed and nothing else.
    /// </summary>
    private sealed class ChangedMembers(IDependency dependency, IReadOnlyCollection<int> changed) : IChangedInputsProvider
    {
        /// <summary>
        /// Gives the changed members only when asked about the very dependency object it was made
        /// with; any other dependency gets an empty collection.
        /// </summary>
        public IReadOnlyCollection<TInput> GetChangedInputs<TInput, TOutput>(IDependency<IConcurrentCalculationBlock<TInput, TOutput>> of) =>
            ReferenceEquals(of, dependency) ? (IReadOnlyCollection<TInput>)(object)changed : Array.Empty<TInput>();

        /// <summary>
        /// Reports no changes through dependencies with updated state.
        /// </summary>
        public IReadOnlyCollection<TInput> GetChangedInputs<TInput, TOutput>(IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, TOutput>> of) =>
            Array.Empty<TInput>();
    }

    /// <summary>
    /// Hands each invalidated batch of inputs to the test.
    /// </summary>
    private sealed class Invalidator(Action<IReadOnlyCollection<int>> invalidated) : IOutputInvalidator<int>
    {
        /// <summary>
        /// A single invalidated output is passed on as a batch of one.
        /// </summary>
        public void InvalidateOutput(int input) => invalidated(new[] { input });

        /// <summary>
        /// Copies the sequence into an array, so the callback can test membership on a finished
        /// collection.
        /// </summary>
        public void InvalidateOutputs(IEnumerable<int> input) => invalidated(input.ToArray());
    }
}
