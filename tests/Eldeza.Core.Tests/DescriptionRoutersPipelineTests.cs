/*
 * Tests pieces of the description router pipeline with stubs. They cover a prepared-data cache
 * that picks router providers by type and a storage that collects blocks whose notifier reported a
 * change. They also cover a controller that feeds repository events and those blocks to a
 * pipeline. Proxies made from Answering throw on any call, so they serve only as identities
 * compared by reference. The controller test feeds the controller's own published invalidation
 * events back into OnRaise to check what reaches the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.PipelineImplementation;
using Eldeza.DescriptionRouters.PipelineImplementation.Building;
using Eldeza.EventBroker;
using Eldeza.Functional;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Building;
using Eldeza.Pipeline.Diagnostics;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.DescriptionRouters.PipelineImplementation's rules the description router pipeline rests on: prepared routers and externally invalidated blocks.
/// </summary>
public sealed class DescriptionRoutersPipelineTests
{
    [Fact]
    public void A_prepared_router_comes_from_the_first_provider_that_makes_it_and_is_made_once()
    {
        var other = new Provider<string>("other");
        var first = new Provider<Uri>(new Uri("urn:first"));
        var second = new Provider<Uri>(new Uri("urn:second"));
        // The providers are listed as string, then two Uri ones, so a Uri request must skip the
        // string provider and stop at the first Uri one.
        var cache = new ConcurrentRouterProviderPreparedDataCache(new IRouterProvider[] { other, first, second });
        var root = DispatchProxy.Create<IRepositoryDescriptionRouterWithNoneData, Answering>();

        // The first call runs the matching provider and keeps its router for that root.
        var router = cache.GetOrAdd<Provider<Uri>, Uri>(root);

        Assert.Same(router, cache.GetOrAdd<Provider<Uri>, Uri>(root));
        Assert.Equal(new Uri("urn:first"), router);
        // Only the first Uri provider ran, and only once, though GetOrAdd was called twice.
        Assert.Equal((1, 0, 0), (first.Calls, second.Calls, other.Calls));
        // The provider received the same root object that was passed to GetOrAdd.
        Assert.Same(root, first.Root);
    }

    [Fact]
    public void A_prepared_router_comes_from_the_requested_provider_type()
    {
        var cache = new ConcurrentRouterProviderPreparedDataCache(new IRouterProvider[] { new Provider<Uri>(new Uri("urn:first")), new Provider<string>("second") });
        var root = DispatchProxy.Create<IRepositoryDescriptionRouterWithNoneData, Answering>();

        // The requested provider type decides, not list order: the string provider answers even
        // though a Uri provider comes first.
        Assert.Equal("second", cache.GetOrAdd<Provider<string>, object>(root));
    }

    [Fact]
    public void A_changed_predicate_hands_its_block_to_the_controller_once()
    {
        var storage = new ExternallyInvalidatedRegistrationsStorage();
        var notifier = new Notifier();
        var block = DispatchProxy.Create<IRegistration<IConcurrentCalculationBlock<int, string>, int, string>, Answering>();
        var signals = 0;
        // Counts how often the storage signals that a registration was invalidated.
        storage.OnRegistrationInvalidated += (_, _) => signals++;
        storage.AddRegistration(block, notifier);

        // Raising the notifier's predicate change marks the block registered with it.
        notifier.Change(7);

        Assert.Equal(1, signals);
        // Taking the changed registrations clears them, so the second take is empty.
        var taken = storage.GetAndClearChangedRegistrations();
        Assert.Equal(1, taken.Count);
        Assert.Same(block, taken[0]);
        Assert.True(storage.GetAndClearChangedRegistrations().IsEmpty);
    }

    [Fact]
    public void Repository_events_reach_the_last_events_block_and_the_pipeline_in_one_delivery_with_changed_blocks()
    {
        var lastEvents = new ConcurrentRepoLastEventsProvider();
        // Registration for the last-events block; the stub pipeline returns lastEvents for any
        // registration.
        var lastEventsRegistration = DispatchProxy.Create<IRegistration<IConcurrentRepoLastEventsProvider, None, IReadOnlyList<RepositoryEvent>>, Answering>();
        var pipeline = new Pipeline(lastEvents);
        var bus = new Bus();
        var storage = new ExternallyInvalidatedRegistrationsStorage();
        var notifier = new Notifier();
        var block = DispatchProxy.Create<IRegistration<IConcurrentCalculationBlock<int, string>, int, string>, Answering>();
        storage.AddRegistration(block, notifier);
        var controller = new ConcurrentRepositoryPipelineController(pipeline, lastEventsRegistration, bus, storage, Array.Empty<IConcurrentPipelineDiagnosticsListener>());
        var change = new RepositoryEvent(EventArgs.Empty, typeof(string));

        // The event goes to the controller first, and then the notifier marks the block as
        // changed.
        controller.PutNewRepositoryEvents(new[] { change });
        notifier.Change(7);
        // Every published argument is cast to InvalidatePipelineEventArgs and wrapped as a
        // message. All of them go to OnRaise together, and the test waits for it to finish.
        var published = bus.Published.ConvertAll(args => new EventMessage<InvalidatePipelineEventArgs>((InvalidatePipelineEventArgs)args));
        controller.OnRaise(EventPack.Create(published)).Wait();

        // The last-events block holds exactly the event put in, and the pipeline was told of both
        // the last-events registration and the changed block.
        Assert.Equal(new[] { change }, lastEvents.BuildData(default, default, null!));
        Assert.True(pipeline.Notified.SetEquals(new IRegistration[] { lastEventsRegistration, block }));
    }

    public sealed class Provider<TRouter>(TRouter router) : IRouterProvider<TRouter>
    {
        /// <summary>
        /// Calls and Root record how often Provide ran and with which root.
        /// </summary>
        public int Calls { get; private set; }

        public IRepositoryDescriptionRouterWithNoneData? Root { get; private set; }

        public TRouter Provide(IRepositoryDescriptionRouterWithNoneData root)
        {
            Calls++;
            Root = root;
            return router;
        }
    }

    private sealed class Notifier : IDescriptionNotifier<int>
    {
        public event EventHandler<int>? PredicateChanged;

        /// <summary>
        /// Raises PredicateChanged with the given id; with no subscriber nothing happens.
        /// </summary>
        public void Change(int id) => PredicateChanged?.Invoke(this, id);
    }

    private sealed class Pipeline(IConcurrentRepoLastEventsProvider lastEvents) : IPipelineController
    {
        public HashSet<IRegistration> Notified { get; } = new();

        /// <summary>
        /// Collects every registration the controller reports as changed.
        /// </summary>
        public void NotifyExternalBlockChanged(IReadOnlyCollection<IRegistration> registrations) => Notified.UnionWith(registrations);

        /// <summary>
        /// Whatever registration is asked for, returns the last-events provider cast to the block
        /// type; a cast to another block type throws InvalidCastException.
        /// </summary>
        public TBlock GetCalculationBlock<TBlock, TInput, TOutput>(IRegistration<TBlock, TInput, TOutput> registration)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput> => (TBlock)lastEvents;

        public bool WaitIdle(TimeSpan timeout) => true;
    }

    private sealed class Bus : IConcurrentEventPublisher
    {
        public List<EventArgs> Published { get; } = new();

        /// <summary>
        /// Both overloads only record the published arguments so the test can replay them.
        /// </summary>
        public void Publish(Type targetType, EventArgs args) => Published.Add(args);

        public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList) => Published.AddRange(argsList);
    }

    public class Answering : DispatchProxy
    {
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) => throw new InvalidOperationException();
    }
}
