using System;
using System.Collections.Generic;
using System.IO;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;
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
        using var dataProvider = new Factory<IIsolatedLifetimeFactory<IDataProviderLifetimeTag, ILifetime>>().Create(application.Lifetime)
            .Create(new ProjectConfiguration(false, _dataFolder, "project"));
        var reactor = new Reactor();
        new Factory<IRepositoryEventReactorController>().Create(dataProvider.Value).AddReactor(reactor);
        var publisher = new Factory<IRepositoryEventPublisher>().Create(dataProvider.Value);
        var controller = new Factory<IRepositoryEventPublisherController>().Create(dataProvider.Value);
        var change = new ChangeDescription(EventArgs.Empty, null!);

        var collecting = controller.CollectEvents();
        publisher.PublishChanges(new[] { change });
        var skipping = controller.SkipEvents();
        publisher.PublishVCSChanged();
        Assert.Empty(reactor.Events);

        // The collected events go to the layer under the collecting one, past the skipping one on top;
        // the collecting layer then leaves the middle of the stack.
        collecting.PublishCollectedEvents();
        collecting.Dispose();
        publisher.PublishVCSChanged();
        skipping.Dispose();
        publisher.PublishLocalChangesListChanged();

        Assert.Equal(new[] { "1 changes", "local" }, reactor.Events);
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
}
