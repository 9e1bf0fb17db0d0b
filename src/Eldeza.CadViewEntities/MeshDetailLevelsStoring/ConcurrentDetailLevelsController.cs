/*
 * Answers detail-level queries from a cache without blocking the caller. On a miss, the request is
 * queued and the method returns false. One long-running background task then builds the missing
 * levels and publishes DetailLevelsAreReadyEventArgs for that instance. Callers share the pending
 * queue with that task through an immutable queue swapped by SpinInterlocked.CompareExchange, and
 * an AutoResetEvent wakes the task when work arrives. Dispose stops the task and waits for it to
 * end before releasing the event.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.Functional;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewEntities.MeshDetailLevelsStoring
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    [NanoClass(
        Accessibility.Internal,
        StaticModifier.NotStatic,
        SealedModifier.Sealed)]
    internal sealed class ConcurrentDetailLevelsController : IDisposable, IConcurrentInstanceDetailLevelsStorage
    {
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentExceptionLogger _exceptionLogger;
        private readonly IDetailLevelsCache _detailLevelsCache;
        private readonly Task _loopedCalculationsTask;
        private volatile bool _disposed;
        /// <summary>
        /// An AutoResetEvent stays signalled if Set runs while the loop is not waiting. This way a
        /// query queued between the empty check and WaitOne is not missed.
        /// </summary>
        private readonly AutoResetEvent _newQueryEvent = new AutoResetEvent(false);
        private ImmutableQueue<Query> _pendingQueries = ImmutableQueue<Query>.Empty;
        
        public ConcurrentDetailLevelsController(
            IDetailLevelsCache detailLevelsCache,
            IConcurrentEventPublisher eventPublisher,
            IConcurrentExceptionLogger exceptionLogger)
        {
            Guard.ThrowIf.Argument.IsNull(exceptionLogger);
            Guard.ThrowIf.Argument.IsNull(eventPublisher);
            Guard.ThrowIf.Argument.IsNull(detailLevelsCache);
            _detailLevelsCache = detailLevelsCache;
            _eventPublisher = eventPublisher;
            _exceptionLogger = exceptionLogger;
            _loopedCalculationsTask = Task.Factory.StartNew(InternalLoop, TaskCreationOptions.LongRunning);
            
        }
        public bool TryGetDetailLevelsWithNewParameters(
            InstanceId entityId,
            Mesh.Mesh mesh,
            MeshCuttingParameters meshCuttingParameters,
            [MaybeNullWhen(false)] out SetOfCutDetailLevels setOfCutDetailLevels)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(meshCuttingParameters);
            Guard.ThrowIf.Argument.IsNull(mesh);
            // A cache hit returns at once: no query is queued and no event follows.
            if (_detailLevelsCache.TryGet(mesh, meshCuttingParameters, out setOfCutDetailLevels))
            {
                return true;
            }

            var query = new Query(mesh, meshCuttingParameters, entityId);
            // A mesh that is asked for again before it is built gets queued again. The later Build
            // finds the cached result, but an event is still published for each query.
            SpinInterlocked.CompareExchange(ref _pendingQueries, (queue, query) => queue.Enqueue(query), query);
            _newQueryEvent.Set();
            setOfCutDetailLevels = null;
            return false;
        }

        private void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(ConcurrentDetailLevelsController));
            }
        }

        private void InternalLoop()
        {
            while (!_disposed)
            {
                try
                {
                    if (!TryDequeue(out var mesh, out var meshCuttingParameters, out var entityId))
                    {
                        _newQueryEvent.WaitOne();
                        continue;
                    }

                    // Build runs on the background task, so the caller never waits for level
                    // generation. The event is raised only after the cache holds the result.
                    _detailLevelsCache.Build(mesh, meshCuttingParameters);
                    var eventArgs = new DetailLevelsAreReadyEventArgs(entityId);
                    _eventPublisher.Publish(typeof(IConcurrentInstanceDetailLevelsStorage), eventArgs);
                }
                catch (Exception exception)
                {
                    // The query has already been dequeued, so a failing build is logged and
                    // dropped, and the loop goes on serving later queries.
                    _exceptionLogger.Post(exception, null);
                }
            }
        }

        private bool TryDequeue(
            [MaybeNullWhen(false)] out Mesh.Mesh mesh,  
            [MaybeNullWhen(false)] out MeshCuttingParameters meshCuttingParameters,
            out InstanceId entityId)
        {
            
            // Only this loop dequeues, so a queue seen as non-empty here cannot become empty
            // before the Dequeue inside the exchange.
            if (_pendingQueries.IsEmpty)
            {
                mesh = null;
                meshCuttingParameters = null;
                entityId = default;
                return false;
            }

            (mesh, meshCuttingParameters, entityId) = SpinInterlocked.CompareExchange(
                ref _pendingQueries,
                queue =>
                {
                    var newQueue = queue.Dequeue(out var query);
                    return (newQueue, query);
                });
            return true;
        }
        
        private readonly record struct Query(Mesh.Mesh Mesh, MeshCuttingParameters Parameters, InstanceId EntityId);
        
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            // Setting the flag and then the event lets a waiting loop wake up, see the flag and
            // exit. Wait lets a build in progress finish before the event is disposed. Queries
            // still in the queue are left unprocessed.
            _disposed = true;
            _newQueryEvent.Set();
            _loopedCalculationsTask.Wait();
            _newQueryEvent.Dispose();
        }
    }
}
