/*
 * Keeps one view's scene graphics in step with model changes by running two kinds of background
 * work. A polling loop, started in the constructor, empties the id sets filled by the Schedule
 * methods under _syncRoot and sends those ids to the entity queue updater. Whenever the loop does
 * this targeted work, or sees new viewport information, it restarts a full-scene pass. That pass
 * asks the id provider for every instance, orders them by graphic state and redraws them with
 * detail levels refreshed. Both kinds of work also remove and rebuild projections through a lazily
 * created coordinator, but only when ShowProjection() returns true.
 */
using Eldeza.Container;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.SceneUpdating;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Scaffolding;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Utils;
using Eldeza.CadViewDocuments.Projection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Projection;

namespace Eldeza.CadViewDocuments
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentSceneUpdateController : BaseDisposable, IConcurrentSceneUpdateController
    {
        /// <summary>
        /// Runs the given action on the thread pool with its own cancellation token. Disposing it
        /// cancels the token and then blocks until the task completes, so nothing started by this
        /// context runs on after the Dispose call.
        /// </summary>
        private sealed class UpdatingContext : Disposable
        {
            private readonly CancellationTokenSource _cancellationTokenSource;
            private readonly Task _updatingTask;

            public UpdatingContext(Func<CancellationToken, Task> action)
            {
                Guard.ThrowIf.Argument.IsNull(action, nameof(action));

                _cancellationTokenSource = new CancellationTokenSource();
                _updatingTask = Task.Run(() => action(_cancellationTokenSource.Token));
            }

            protected override void FreeManagedResources()
            {
                // Cancel comes before Wait, otherwise Wait would block for the whole run of the
                // action. The source is disposed only after the task has stopped using its token.
                _cancellationTokenSource.Cancel();
                _updatingTask.Wait();
                _cancellationTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Brackets targeted work that must not overlap the full-scene pass. Constructing it
        /// cancels the controller's current pass and waits for it to stop. Disposing it starts a
        /// fresh pass over the new state. It is created only from the polling loop, whose
        /// iterations run one after another, so _updatingContext is replaced by one thread at a
        /// time.
        /// </summary>
        private sealed class RaiiUpdatingContext : IDisposable
        {
            private readonly ConcurrentSceneUpdateController _sceneUpdateController;

            internal RaiiUpdatingContext(ConcurrentSceneUpdateController sceneUpdateController)
            {
                Guard.ThrowIf.Argument.IsNull(sceneUpdateController, nameof(sceneUpdateController));

                _sceneUpdateController = sceneUpdateController;
                // The field is null on first use, because no pass exists until the loop first does
                // targeted work or sees new viewport information.
                _sceneUpdateController._updatingContext?.Dispose();
            }

            public void Dispose()
            {
                _sceneUpdateController._updatingContext = new UpdatingContext(_sceneUpdateController
                    .UpdateEntitiesOnTheScene);
            }
        }
        
        /// <summary>
        /// The pause between loop iterations, in milliseconds. It sets how long queued ids and
        /// viewport changes can wait, and how long disposal waits for the loop to notice
        /// cancellation.
        /// </summary>
        private const int ViewportUpdateDelayMs = 200;

        /// <summary>
        /// Guards both pending id sets and the creation of _coordinator.
        /// </summary>
        private readonly object _syncRoot = new object();
        /// <summary>
        /// The two pending sets are kept disjoint. An id queued for update-and-redraw is dropped
        /// from the redraw set, and a redraw request for an id already queued for update is
        /// ignored, because the update redraws it anyway.
        /// </summary>
        private readonly HashSet<InstanceId> _instanceIdsToRedraw = new HashSet<InstanceId>();
        private readonly HashSet<InstanceId> _instancesToUpdateAndRedraw = new HashSet<InstanceId>();
        private readonly IConcurrentReadOnlyViewportsInformationCollector<nuint> _cadViewportsInformationCollector;
        private readonly IConcurrentReadOnlyViewportsInformationCollector<ClipReferenceViewportKey>
            _clipReferenceViewportsInformationCollector;
        private readonly Func<IReadOnlyCollection<InstanceId>> _idProvider;

        private readonly ISceneUpdatePrioritizer _sceneUpdatePrioritizer;
        private readonly IEntityQueueUpdater _entityQueueUpdater;
        private readonly ViewId _viewId;
        private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;
        private readonly IConcurrentProjectionCoordinatorCreator _coordinatorCreator;

        /// <summary>
        /// Runs UpdateInternalLoop for the controller's whole life. _updatingContext holds the
        /// current full-scene pass and is swapped by RaiiUpdatingContext.
        /// </summary>
        private readonly UpdatingContext _loopedMonitoringContext;
        private UpdatingContext _updatingContext;

        /// <summary>
        /// These are the last viewport snapshots the loop has seen. They are compared by reference,
        /// not by content, so any newly returned dictionary counts as a change.
        /// </summary>
        private ImmutableDictionary<nuint, ViewportInformation> _lastViewportsInformation =
            ImmutableDictionary<nuint, ViewportInformation>.Empty;

        private ImmutableDictionary<ClipReferenceViewportKey, ViewportInformation>
            _lastClipReferenceViewportsInformation =
                ImmutableDictionary<ClipReferenceViewportKey, ViewportInformation>.Empty;

        /// <summary>
        /// Volatile so that the first check in GetOrCreateCoordinator, which takes no lock, sees a
        /// coordinator created on another thread.
        /// </summary>
        private volatile IConcurrentProjectionCoordinator _coordinator;

        public ConcurrentSceneUpdateController(ILifetime lifetime,
            ViewId viewId,
            ISceneGraphicsController sceneGraphicsController,
            Func<IReadOnlyCollection<InstanceId>> idProvider,
            IEntityQueueUpdater entityQueueUpdater,
            IFactory<ISceneGraphicsController, ISceneUpdatePrioritizer> prioritizerFactory,
            IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache,
            IConcurrentProjectionCoordinatorCreator coordinatorCreator)
        {
            Guard.ThrowIf.Argument.IsNull(coordinatorCreator, nameof(coordinatorCreator));
            Guard.ThrowIf.Argument.IsNull(dwgViewDataCache, nameof(dwgViewDataCache));
            Guard.ThrowIf.Argument.IsNull(sceneGraphicsController, nameof(sceneGraphicsController));
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(entityQueueUpdater, nameof(entityQueueUpdater));
            Guard.ThrowIf.Argument.IsNull(idProvider, nameof(idProvider));
            Guard.ThrowIf.Argument.IsNull(prioritizerFactory, nameof(prioritizerFactory));

            _cadViewportsInformationCollector = sceneGraphicsController.CadViewportsInformationCollector;
            _clipReferenceViewportsInformationCollector =
                sceneGraphicsController.ClipReferenceViewportsInformationCollector;
            _idProvider = idProvider;
            _sceneUpdatePrioritizer = prioritizerFactory.Create(lifetime, sceneGraphicsController);
            _entityQueueUpdater = entityQueueUpdater;
            _viewId = viewId;
            _dwgViewDataCache = dwgViewDataCache;
            _coordinatorCreator = coordinatorCreator;
            // The loop starts here, so every field it reads must already be assigned above this
            // line.
            _loopedMonitoringContext = new UpdatingContext(UpdateInternalLoop);
        }

        /// <summary>
        /// Queues ids for redraw only. Duplicates collapse in the set, and the loop picks the ids
        /// up on a later iteration.
        /// </summary>
        public void ScheduleRedrawInstances(IEnumerable<InstanceId> instanceIds)
        {
            Guard.ThrowIf.Argument.IsNull(instanceIds, nameof(instanceIds));

            lock (_syncRoot)
            {
                foreach (var id in instanceIds)
                {
                    if (_instancesToUpdateAndRedraw.Contains(id))
                        continue;

                    _instanceIdsToRedraw.Add(id);
                }
            }
        }

        /// <summary>
        /// Unlike the other Schedule methods, this neither queues ids nor takes the lock. It acts
        /// on projections at once, removing them and then scheduling a rebuild for the given ids,
        /// and it does nothing for an empty list.
        /// </summary>
        public void ScheduleRemoveInstances(ConstantList<InstanceId> instanceIds)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(instanceIds.IsValid, nameof(instanceIds));

            if (!instanceIds.Any())
                return;

            RemoveProjectionIfNeeded(instanceIds);
            ScheduleProjectionRebuildIfNeeded(instanceIds);
        }

        public void ScheduleUpdateDataAndRedrawInstances(IEnumerable<InstanceId> instanceIds)
        {
            Guard.ThrowIf.Argument.IsNull(instanceIds, nameof(instanceIds));

            using var nonPumpingScope = NonPumpingScope.Enter();
            // The whole batch is added under one lock, so the loop's snapshot holds either none of
            // it or all of it.
            lock (_syncRoot)
            {
                foreach (var id in instanceIds)
                {
                    ScheduleUpdateDataAndRedrawInstanceInternal(id);
                }
            }
        }

        public void ScheduleUpdateDataAndRedrawInstances(ReadOnlyList<InstanceId> instanceIds)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(instanceIds.IsValid, nameof(instanceIds));

            using var nonPumpingScope = NonPumpingScope.Enter();
            lock (_syncRoot)
            {
                foreach (var id in instanceIds)
                {
                    ScheduleUpdateDataAndRedrawInstanceInternal(id);
                }
            }
        }

        public void ScheduleUpdateDataAndRedrawInstance(InstanceId instanceId)
        {
            lock (_syncRoot)
            {
                ScheduleUpdateDataAndRedrawInstanceInternal(instanceId);
            }
        }

        /// <summary>
        /// The caller must hold _syncRoot. For example, redraw requests for A and B followed by an
        /// update request for B leave update {B} and redraw {A}.
        /// </summary>
        private void ScheduleUpdateDataAndRedrawInstanceInternal(InstanceId instanceId)
        {
            _instancesToUpdateAndRedraw.Add(instanceId);
            _instanceIdsToRedraw.Remove(instanceId);
        }

        private async Task UpdateInternalLoop(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                var entitiesForUpdateAndRedraw = ConstantList<InstanceId>.Empty;
                var entitiesForRedraw = ConstantList<InstanceId>.Empty;
                // Snapshotting and clearing under the lock means requests that arrive during the
                // awaits below go into the emptied sets and are handled on the next iteration.
                lock (_syncRoot)
                {
                    if (_instancesToUpdateAndRedraw.Any())
                    {
                        entitiesForUpdateAndRedraw = _instancesToUpdateAndRedraw.ToConstantList();
                        _instancesToUpdateAndRedraw.Clear();
                    }

                    if (_instanceIdsToRedraw.Any())
                    {
                        entitiesForRedraw = _instanceIdsToRedraw.ToConstantList();
                        _instanceIdsToRedraw.Clear();
                    }
                }

                // Update ids go first, then redraw-only ids, in one call with their combined
                // count. With update {B} and redraw {A}, the updater gets (B, true, true), then
                // (A, false, false), and a count of 2. Projections are removed before the update
                // and rebuilt only after it finishes.
                if (entitiesForUpdateAndRedraw.Any())
                {
                    using var raiiUpdatingContext = new RaiiUpdatingContext(this);
                    RemoveProjectionIfNeeded(entitiesForUpdateAndRedraw);
                    var idsForRedraw = entitiesForRedraw.AsReadOnly().Select(id => IdForRedraw(id, false));
                    var idsForUpdateAndRedraw = entitiesForUpdateAndRedraw.AsReadOnly()
                        .Select(id => IdForUpdateAndRedraw(id));
                    await _entityQueueUpdater.UpdateEntitiesAsync(idsForUpdateAndRedraw.Concat(idsForRedraw),
                            entitiesForUpdateAndRedraw.Count + entitiesForRedraw.Count, cancellationToken)
                        .ConfigureAwait(false);
                    ScheduleProjectionRebuildIfNeeded(entitiesForUpdateAndRedraw);
                }
                else if (entitiesForRedraw.Any())
                {
                    // Redraw-only batches leave projections alone and do not set the detail-level
                    // flag.
                    using var raiiUpdatingContext = new RaiiUpdatingContext(this);
                    await _entityQueueUpdater.UpdateEntitiesAsync(
                            entitiesForRedraw.AsReadOnly().Select(id => IdForRedraw(id, false)),
                        entitiesForRedraw.Count, cancellationToken).ConfigureAwait(false);
                }

#pragma warning disable CS0618 // Type or member is obsolete
                var viewportsInformation = _cadViewportsInformationCollector.ViewportInformations;
#pragma warning restore CS0618 // Type or member is obsolete
                var clipReferenceViewportsInformation = _clipReferenceViewportsInformationCollector.ViewportInformations;
                // If both collectors still return the same instances, the full-scene pass is not
                // restarted.
                if (ReferenceEquals(viewportsInformation, _lastViewportsInformation) &&
                    ReferenceEquals(clipReferenceViewportsInformation, _lastClipReferenceViewportsInformation))
                {
                    // CancellationToken.None keeps the delay from ending early on disposal.
                    // Instead, the while condition stops the loop once the delay is over.
                    await Task.Delay(ViewportUpdateDelayMs, CancellationToken.None)
                        .ConfigureAwait(false);
                    continue;
                }

                _lastViewportsInformation = viewportsInformation;
                _lastClipReferenceViewportsInformation = clipReferenceViewportsInformation;
                // The empty block only cancels the running full-scene pass and starts a new one,
                // so the scene is processed again after the viewport change.
                using (new RaiiUpdatingContext(this))
                {
                }

                await Task.Delay(ViewportUpdateDelayMs, CancellationToken.None)
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The full-scene pass, run inside an UpdatingContext. It redraws every id from the
        /// provider in the order the prioritizer returns, with the detail-level flag set, and then
        /// schedules a projection rebuild for the same ids. It returns early if cancellation was
        /// requested before the updater call or if the queue is empty.
        /// </summary>
        private async Task UpdateEntitiesOnTheScene(CancellationToken cancellationToken)
        {
            var ids = _idProvider();
            var queueWithPriority = _sceneUpdatePrioritizer.PrioritizeByGraphicState(ids, cancellationToken);
            if (cancellationToken.IsCancellationRequested || queueWithPriority.IsEmpty)
                return;

            await _entityQueueUpdater.UpdateEntitiesAsync(
                queueWithPriority.AsEnumerable().Select(id => IdForRedraw(id, true)),
                queueWithPriority.Count, cancellationToken).ConfigureAwait(false);
            ScheduleProjectionRebuildIfNeeded(queueWithPriority);
        }

        private void RemoveProjectionIfNeeded(ConstantList<InstanceId> entitiesForUpdate)
        {
            if (entitiesForUpdate.IsEmpty || !ShowProjection())
            {
                return;
            }
            GetOrCreateCoordinator().RemoveProjection(entitiesForUpdate);
        }

        private void ScheduleProjectionRebuildIfNeeded(ConstantList<InstanceId> entitiesForUpdate)
        {
            if (entitiesForUpdate.IsEmpty || !ShowProjection())
            {
                return;
            }

            GetOrCreateCoordinator().ScheduleRebuild(entitiesForUpdate);
        }

        /// <summary>
        /// Double-checked creation: the unlocked read covers the common case, and the second check
        /// under the lock makes sure Create runs at most once per controller. The method can be
        /// reached from caller threads, the loop and the full-scene pass.
        /// </summary>
        private IConcurrentProjectionCoordinator GetOrCreateCoordinator()
        {
            if (_coordinator is not null)
            {
                return _coordinator;
            }
            using var nonPumpingScope = NonPumpingScope.Enter();
            lock (_syncRoot)
            {
                if (_coordinator is not null)
                {
                    return _coordinator;
                }
                _coordinator = _coordinatorCreator.Create(_viewId);
                return _coordinator;
            }
        }

        protected override void FreeManagedResources()
        {
            // The loop is stopped first because it can replace _updatingContext through
            // RaiiUpdatingContext. Disposing the pass first could let the loop start a new pass
            // that is never disposed.
            _loopedMonitoringContext.Dispose();
            _updatingContext?.Dispose();
            _coordinator?.Dispose();
        }

        /// <summary>
        /// IdForRedraw passes false as the second flag and lets callers choose the detail-level
        /// flag. IdForUpdateAndRedraw passes true for both.
        /// </summary>
        private static InstanceIdForUpdate IdForRedraw(InstanceId id, bool shouldUpdateDetailLevel) =>
            new InstanceIdForUpdate(id, false, shouldUpdateDetailLevel);

        private static InstanceIdForUpdate IdForUpdateAndRedraw(InstanceId id) =>
            new InstanceIdForUpdate(id, true, true);
    }
}
