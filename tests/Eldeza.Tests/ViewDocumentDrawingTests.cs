/*
 * Checks that a data cache change for one model object reaches only the scene update controllers
 * of the views linked to that object. The test registers two recording controllers with the
 * project's synchronizer and links the object to one view. It then publishes a cache-changed event
 * through the project's event publisher. The asynchronous redraw is awaited through a
 * TaskCompletionSource on the showing controller. Each test instance works in its own temporary
 * data folder, removed on dispose.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Eldeza.CadViewDocuments.Synchronization;
using Eldeza.CadViewEntities.SceneUpdating;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments's view documents drawing the model: a changed model object is redrawn in the views that show it.
/// </summary>
public sealed class ViewDocumentDrawingTests : IDisposable
{
    /// <summary>
    /// A new GUID in "N" format (32 hex digits, no hyphens) per test class instance keeps parallel
    /// tests from sharing a folder.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_changed_model_object_is_redrawn_only_in_the_views_that_show_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var synchronizer = new Factory<IConcurrentDwgViewDataSynchronizer>().Create(project);
        var (showing, notShowing) = (new SceneUpdateLog(), new SceneUpdateLog());
        var (objectId, showingView, otherView) = (NewId(), new ViewId(NewId()), new ViewId(NewId()));
        // Controllers and the object-to-view link must be registered before the publish, or the
        // change has no view to be routed to.
        synchronizer.AddSceneUpdateController(showingView, showing);
        synchronizer.AddSceneUpdateController(otherView, notShowing);
        synchronizer.AddViewForObject(objectId, showingView);

        // The event is published under the drawable-data cache entry type as its key, carrying
        // only the changed object's id.
        new Factory<IConcurrentEventPublisher>().Create(project).Publish(typeof(IDataCacheEntry<IDrawableObjectData>), new AnyLevelDataCacheChangedEventArgs(objectId));

        // WaitAsync throws TimeoutException if no redraw arrives within 10 seconds.
        Assert.Equal(objectId, await showing.Updated.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Empty(notShowing.Calls);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Each call gives ids in a new model, so the ids never collide across tests.
    /// </summary>
    private static InstanceId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    /// <summary>
    /// A view's scene update controller that notes what it is asked to redraw.
    /// </summary>
    private sealed class SceneUpdateLog : IConcurrentSceneUpdateController
    {
        /// <summary>
        /// RunContinuationsAsynchronously keeps the awaiting test from resuming inline on the
        /// thread that calls the scheduler.
        /// </summary>
        public TaskCompletionSource<InstanceId> Updated { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);

        /// <summary>
        /// A concurrent queue, since the synchronizer may call from threads other than the test's.
        /// </summary>
        public ConcurrentQueue<string> Calls { get; } = new();

        public void ScheduleUpdateDataAndRedrawInstance(InstanceId instanceId)
        {
            Calls.Enqueue(nameof(ScheduleUpdateDataAndRedrawInstance));
            // TrySetResult keeps the first id and ignores later calls instead of throwing.
            Updated.TrySetResult(instanceId);
        }

        /// <summary>
        /// The bulk overloads all enqueue the same text "instanceIds", so Calls shows that some
        /// bulk call came, not which one.
        /// </summary>
        public void ScheduleUpdateDataAndRedrawInstances(IEnumerable<InstanceId> instanceIds) => Calls.Enqueue(nameof(instanceIds));

        public void ScheduleUpdateDataAndRedrawInstances(ReadOnlyList<InstanceId> instanceIds) => Calls.Enqueue(nameof(instanceIds));

        public void ScheduleRedrawInstances(IEnumerable<InstanceId> instanceIds) => Calls.Enqueue(nameof(instanceIds));

        public void ScheduleRemoveInstances(ConstantList<InstanceId> instanceIds) => Calls.Enqueue(nameof(instanceIds));
    }
}
