/*
 * Holds two tests of repository event delivery. The first makes a data provider lifetime from the
 * application's isolated lifetime factory and registers a recording Reactor. It then publishes
 * while a collecting layer and a skipping layer are stacked on the publisher controller, and
 * checks which events reach the reactor. The second drives ConcurrentEventSubscriberRouterProvider
 * with an applier that records its hooks and a proxy lifetime that throws on every call. It shows
 * that repeated subscribe and unsubscribe rounds hook one router for a topic.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.EventBroker.Subscriptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;
using Eldeza.ModelsRepository.Implementation.Events;
using Eldeza.ModelsRepository.RepositoryEventPublisher;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.RepositoryEventPublisher's event publisher in a data provider lifetime made with its project's configuration, as Eldeza.ModelsRepository.Implementation's
/// data provider creator makes it.
/// </summary>
public sealed class RepositoryEventPublisherTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void Reactors_get_what_is_published_but_not_while_skipped_and_collected_events_when_published()
    {
        using var application = new StartedApplication(_dataFolder);
        // The data provider lifetime is disposed at the end of the test.
        using var dataProvider = new Factory<IIsolatedLifetimeFactory<IDataProviderLifetimeTag, ILifetime>>().Create(application.Lifetime)
            .Create(new ProjectConfiguration(false, _dataFolder, "project"));
        var reactor = new Reactor();
        new Factory<IRepositoryEventReactorController>().Create(dataProvider.Value).AddReactor(reactor);
        var publisher = new Factory<IRepositoryEventPublisher>().Create(dataProvider.Value);
        var controller = new Factory<IRepositoryEventPublisherController>().Create(dataProvider.Value);
        // The reactor only counts change descriptions, so a null second argument is never read
        // here.
        var change = new ChangeDescription(EventArgs.Empty, null!);

        // The collecting layer is pushed first and the skipping layer on top of it.
        var collecting = controller.CollectEvents();
        publisher.PublishChanges(new[] { change });
        var skipping = controller.SkipEvents();
        publisher.PublishVCSChanged();
        // So far the change was collected and the VCS event was skipped.
        Assert.Empty(reactor.Events);

        // The collected events go to the layer under the collecting one, past the skipping one on top;
        // the collecting layer then leaves the middle of the stack.
        collecting.PublishCollectedEvents();
        collecting.Dispose();
        // The skipping layer is still in place, so this VCS event is dropped as well.
        publisher.PublishVCSChanged();
        skipping.Dispose();
        // With both layers gone, this event reaches the reactor directly.
        publisher.PublishLocalChangesListChanged();

        // "1 changes" is the single collected change; neither VCS event appears.
        Assert.Equal(new[] { "1 changes", "local" }, reactor.Events);
    }

    [Fact]
    public void A_router_provider_hooks_one_router_per_topic_however_often_projects_subscribe_and_unsubscribe()
    {
        var applier = new HookingApplier();
        // Any call on the proxy lifetime throws, so the test also shows that these paths never
        // call the lifetime.
        var provider = new ConcurrentEventSubscriberRouterProvider(DispatchProxy.Create<Eldeza.Container.IAsyncLifetime, Unused>(), applier);
        var received = new List<int>();
        // Three rounds of subscribing and then unsubscribing stand for projects that were opened
        // and closed.
        for (var closedProject = 0; closedProject < 3; closedProject++)
        {
            provider.GetEventRouter<string, EventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>()
                .Subscribe(_ => true, _ => received.Add(-1)).Unsubscribe();
        }

        // The last subscriber records the size of each pack it receives.
        provider.GetEventRouter<string, EventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>()
            .Subscribe(_ => true, pack => received.Add(pack.Count));
        // Calling each recorded hook stands for the topic firing once.
        foreach (var hook in applier.Hooks)
        {
            // The pack holds one message, so a subscriber that receives it records 1.
            hook(EventPack.Create(new EventMessage<EventArgs>(EventArgs.Empty)));
        }

        // The open project's subscriber gets the event once, through the one router hooked for the topic.
        Assert.Single(applier.Hooks);
        // -1 is never recorded, so the unsubscribed handlers are not called.
        Assert.Equal(new[] { 1 }, received);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private sealed class Reactor : IDataProviderChangeReactor
    {
        public List<string> Events { get; } = new();

        public void ModelStateChanged(ReadOnlyList<ChangeDescription> changeDescriptions) => Events.Add($"{changeDescriptions.Count} changes");

        public void VCSChanged() => Events.Add("VCS");

        public void LocalChangesListChanged() => Events.Add("local");
    }

    private sealed class HookingApplier : IConcurrentActionEventSubscriptionApplier
    {
        public List<Action<EventPack<EventArgs>>> Hooks { get; } = new();

        /// <summary>
        /// The cast through object holds because this test subscribes only with EventArgs. Any
        /// other event args type would throw InvalidCastException.
        /// </summary>
        public void Subscribe<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(Eldeza.Container.IAsyncLifetime lifetime, Action<EventPack<TEventArgs>> action)
            where TEventArgs : EventArgs
            where TPublishStrategy : class, IPublishStrategy
            where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy => Hooks.Add((Action<EventPack<EventArgs>>)(object)action);
    }

    /// <summary>
    /// Every call on the proxy throws. The class is left unsealed because DispatchProxy.Create does
    /// not accept a sealed proxy type.
    /// </summary>
    public class Unused : DispatchProxy
    {
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) => throw new InvalidOperationException();
    }
}
