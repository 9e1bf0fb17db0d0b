/*
 * Sends cut table layouts to the repository from one long-running thread per project scope.
 * Enqueue stores each layout by table id under _wakeRoot, so a newer layout replaces one for the
 * same table that is not yet sent. The loop takes the whole dictionary at once and sends it as one
 * SetTableInStampLayoutsCommand, waiting for that command before taking the next batch. Disposal
 * wakes the loop and cancels the wait.
 */
using System;
using System.Collections.Generic;
using Eldeza.AsyncEx;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Utils;
using Prisarix.Scaffolding;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System.Threading;
using System.Threading.Tasks;

namespace Eldeza.CadViewDocuments.Stamps
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentTableInStampLayoutWriter : BaseDisposable, IConcurrentTableInStampLayoutWriter
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IConcurrentExceptionLogger _exceptionLogger;
        private readonly Task _writingTask;
        private readonly CancellationTokenSource _disposal = new CancellationTokenSource();

        private readonly object _wakeRoot = new object();
        /// <summary>
        /// Replaced, not cleared, when the loop takes it, so the taken batch belongs only to the
        /// writing thread.
        /// </summary>
        private Dictionary<FamilyId, TableInStampCutLayout> _queuedLayouts =
            new Dictionary<FamilyId, TableInStampCutLayout>();
        private bool _disposed;

        public ConcurrentTableInStampLayoutWriter(
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentExceptionLogger exceptionLogger)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));

            _commandsClient = commandsClient;
            _exceptionLogger = exceptionLogger;
            _writingTask = Task.Factory.StartNew(
                WriteLoop,
                CancellationToken.None,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Default);
        }

        /// <summary>
        /// May be called from any thread; if two layouts for one table are enqueued before the loop
        /// takes the batch, only the second is sent.
        /// </summary>
        public void Enqueue(FamilyId tableId, TableInStampCutLayout layout)
        {
            Guard.ThrowIf.Argument.IsNull(layout, nameof(layout));

            using (NonPumpingScope.Enter())
            {
                lock (_wakeRoot)
                {
                    _queuedLayouts[tableId] = layout;
                    Monitor.Pulse(_wakeRoot);
                }
            }
        }

        /// <summary>
        /// Layouts still queued at disposal are not written, because TryTakeQueuedLayouts then
        /// returns false; cancelling stops a command wait in progress, and the source is disposed
        /// only after the thread ends.
        /// </summary>
        protected override void FreeManagedResources()
        {
            lock (_wakeRoot)
            {
                _disposed = true;
                Monitor.Pulse(_wakeRoot);
            }
            _disposal.Cancel();
            _writingTask.WaitAndUnwrapException();
            _disposal.Dispose();
        }

        private void WriteLoop()
        {
            while (TryTakeQueuedLayouts(out Dictionary<FamilyId, TableInStampCutLayout> layouts))
                Write(layouts);
        }

        private bool TryTakeQueuedLayouts(out Dictionary<FamilyId, TableInStampCutLayout> layouts)
        {
            lock (_wakeRoot)
            {
                while (!_disposed && _queuedLayouts.Count == 0)
                    Monitor.Wait(_wakeRoot);
                layouts = _queuedLayouts;
                _queuedLayouts = new Dictionary<FamilyId, TableInStampCutLayout>();
                return !_disposed;
            }
        }

        /// <summary>
        /// Waits for the command with the disposal token. A cancellation from disposal is swallowed
        /// and other failures are logged, so the loop keeps taking batches and a failed batch is
        /// not sent again.
        /// </summary>
        private void Write(Dictionary<FamilyId, TableInStampCutLayout> layouts)
        {
            try
            {
                _ = _commandsClient.ExecuteCommandAsync(new SetTableInStampLayoutsCommand(layouts.ToConstantDictionary())).WaitAndUnwrapException(_disposal.Token);
            }
            catch (OperationCanceledException) when (_disposal.IsCancellationRequested) { }
            catch (Exception e) { _exceptionLogger.Post(e); }
        }
    }
}
