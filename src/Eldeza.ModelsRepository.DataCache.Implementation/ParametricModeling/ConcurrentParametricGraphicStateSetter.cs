/*
 * Applies parametric graphic updates on one long-running background task. Callers queue a product
 * instance id with model data and variables. The worker takes items one at a time, extracts
 * connection points and surface area from the data, then stores them as that product instance's
 * parametric graphic state in a repository transaction. The queue is shared between callers and
 * the worker under one lock, with Monitor Pulse and Wait waking the worker when work arrives.
 * Disposal cancels, wakes the worker and waits for it to exit before releasing the cancellation
 * source.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling
{
    using Tasks = System.Threading.Tasks;
    using Threading = System.Threading;
    using Common = Prisarix.Common.ValueObjects.Common;

    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.ModelsRepository.Connection;
    using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
    using Eldeza.ModelsRepository.Families;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Eldeza.ParametricModeling;

    using Prisarix.Common.Logging;
    using Prisarix.Extensions;
    using Prisarix.Scaffolding;

    /// <summary>
    ///     <b>Concurrent</b> implementation of <see cref="IConcurrentParametricGraphicStateSetter" />.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentParametricGraphicStateSetter : BaseDisposableAsync, IConcurrentParametricGraphicStateSetter
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentParametricModelExtractor _parametricModelExtractor;
        private readonly ILogger _logger;
        /// <summary>
        /// Guards _queue and is the monitor on which the worker waits and callers pulse; every
        /// access to the queue happens while holding it.
        /// </summary>
        private readonly object _syncRoot = new object();
        private readonly Queue<ParametricGraphicInfo> _queue = new();
        private readonly Threading.CancellationTokenSource _cancellationTokenSource = new();
        private readonly Tasks.Task _updateTask;

        /// <summary>
        ///     Creates <see cref="ConcurrentParametricGraphicStateSetter" />.
        /// </summary>
        public ConcurrentParametricGraphicStateSetter(
            IConcurrentRepository repository,
            IConcurrentParametricModelExtractor parametricModelExtractor,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
            Guard.ThrowIf.Argument.IsNull(parametricModelExtractor, nameof(parametricModelExtractor));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _repository = repository;
            _parametricModelExtractor = parametricModelExtractor;
            _logger = logger;

            // Started last in the constructor, after every field the loop reads is assigned;
            // LongRunning suits a loop that blocks in Monitor.Wait for the object's whole
            // lifetime.
            _updateTask = Tasks.Task.Factory.StartNew(
                UpdateParametricGraphicStateLoop,
                Threading.Tasks.TaskCreationOptions.LongRunning);
        }

        public void ScheduleParametricGraphicStateUpdate(
            ProductInstanceId productInstanceId,
            byte[] data,
            IReadOnlyDictionary<string, string> variables)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            Guard.ThrowIf.Argument.IsNull(variables, nameof(variables));

            lock (_syncRoot)
            {
                // The record keeps the array and dictionary passed in, not copies, and the worker
                // thread reads them later.
                var parametricGraphicInfo = new ParametricGraphicInfo(productInstanceId, data, variables);
                _queue.Enqueue(parametricGraphicInfo);
                // Pulse wakes the worker if it is waiting; if it is busy the pulse has no effect,
                // but the worker checks the queue under this lock before it waits again, so the
                // item is still picked up.
                Threading.Monitor.Pulse(_syncRoot);
            }
        }

        private void UpdateParametricGraphicStateLoop()
        {
            while (true)
            {
                ParametricGraphicInfo info;

                lock (_syncRoot)
                {
                    // The worker waits only when nothing is queued and no cancellation is pending,
                    // so a backlog is drained without blocking.
                    if (!_cancellationTokenSource.IsCancellationRequested &&
                        _queue.IsEmpty())
                    {
                        Threading.Monitor.Wait(_syncRoot);
                    }

                    // Once cancellation is requested the loop exits even if items remain queued;
                    // those items are never applied.
                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }

                    info = _queue.Dequeue();
                }

                try
                {
                // Extraction runs outside the lock so callers can keep queueing while it works,
                // and the token lets disposal cut it short.
                IReadOnlyDictionary<string, ConnectionPointInfo> points =
                    _parametricModelExtractor.ExtractConnectionPoints(
                        _cancellationTokenSource.Token,
                        info.Data,
                        info.Variables);

                Common.Area surfaceArea = _parametricModelExtractor.ExtractSurfaceArea(
                    _cancellationTokenSource.Token,
                    info.Data,
                    info.Variables);

                // Checked again after the extraction so that no transaction starts once disposal
                // has begun.
                if (_cancellationTokenSource.IsCancellationRequested)
                {
                    break;
                }

                _repository.TryExecuteTransaction(
                    writeAccess =>
                    {
                        ProductInstanceId productInstanceId = info.ProductInstanceId;
                        // The product instance may have been removed since the update was
                        // scheduled; in that case nothing is written.
                        if (!writeAccess.TryGetProductInstance(productInstanceId, out var productInstance))
                        {
                            return;
                        }

                        var parametricGraphicState = new ParametricGraphicState(
                            points,
                            surfaceArea);

                        productInstance
                            .GetOrAttachTransientFamily<IParametricGraphic>()
                            .TransientEditableFacade()
                            .SetProperty(p => p.ParametricGraphicState, parametricGraphicState);
                    },
                    TransactionDescription.UpdateParametricGraphicState);
                }
                catch (System.Exception exception)
                {
                    // A failure for one item is logged and dropped so the worker keeps serving later
                    // items; a pending cancellation is seen at the top of the loop.
                    _logger.Warning("{MethodName} throws {@Exception}", nameof(UpdateParametricGraphicStateLoop), exception);
                }
            }
        }

        protected override async Tasks.ValueTask FreeManagedResourcesAsync()
        {
            // Cancel comes before Pulse so the woken worker sees the request and leaves the loop
            // instead of waiting again.
            _cancellationTokenSource.Cancel();
            lock (_syncRoot)
            {
                Threading.Monitor.Pulse(_syncRoot);
            }

            await _updateTask.ConfigureAwait(false);

            // Disposed only after the worker task has finished, because the loop reads the token
            // until it exits.
            _cancellationTokenSource.Dispose();
        }

        private sealed record ParametricGraphicInfo(
            ProductInstanceId ProductInstanceId,
            byte[] Data,
            IReadOnlyDictionary<string, string> Variables)
        {
        }
    }
}
