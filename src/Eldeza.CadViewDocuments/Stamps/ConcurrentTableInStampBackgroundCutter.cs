/*
 * Keeps tables placed in drawing stamps cut up to date in the background, on one long-running
 * thread per project scope. Event handlers may run on any thread, and they only record work under
 * _wakeRoot. A change to the project's stamp table data requests a full queue refresh, and a
 * change to any of four content types adds a key made of the content type and the instance id.
 * CutLoop wakes on that work or on pending cuts, hands the changed keys and any rebuilt job list
 * to TableInStampCutQueue, then cuts one table. The queue calls back through MeasureCutting, which
 * runs each cut in the CAD context against a measure database, and disposal wakes the loop,
 * cancels a running cut and waits for the thread to end.
 */
using System;
using System.Collections.Generic;
using Eldeza.AsyncEx;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.CadPlatform;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Scaffolding;
using System.Threading;
using System.Threading.Tasks;

namespace Eldeza.CadViewDocuments.Stamps
{
    /// <summary>
    /// One instance per project lifetime scope; each instance starts its own cutting thread in the
    /// constructor and stops it on disposal.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentTableInStampBackgroundCutter
        : BaseDisposable
        , IConcurrentEventSubscriber<IDataCacheEntry<ProjectTablesInStampsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
        , IConcurrentEventSubscriber<IDataCacheEntry<TableViewContent>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
        , IConcurrentEventSubscriber<IDataCacheEntry<DocumentationRegisterContent>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
        , IConcurrentEventSubscriber<IDataCacheEntry<WorkingDrawingsRegisterTemplateEntries>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
        , IConcurrentEventSubscriber<IDataCacheEntry<ReferenceAndAttachedDocumentsRegisterTemplateEntries>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
    {
        private readonly IConcurrentClientRepository _clientRepository;
        private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;
        private readonly IConcurrentCadContextExecutor _contextExecutor;
        private readonly IConcurrentTableMeasureDatabaseHolder _measureDatabaseHolder;
        private readonly IConcurrentStampPartsProvider _stampPartsProvider;
        private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;
        private readonly ITableInStampKinds _kinds;
        private readonly IConcurrentTableReferenceBlockPreparerFactory _tableReferenceBlockPreparerFactory;
        private readonly IConcurrentDocumentationRegisterBlockPreparerFactory _documentationRegisterBlockPreparerFactory;
        private readonly IConcurrentTableInStampLayoutWriter _layoutWriter;
        private readonly IConcurrentExceptionLogger _exceptionLogger;
        private readonly TableInStampCutQueue _queue;
        private readonly Task _cuttingTask;
        private readonly CancellationTokenSource _disposal = new CancellationTokenSource();

        /// <summary>
        /// Lock and wait/pulse target guarding _changedContentKeys, _refreshRequested and
        /// _disposed, which handlers write from any thread and the cutting thread reads.
        /// </summary>
        private readonly object _wakeRoot = new object();
        /// <summary>
        /// Readers are cached per table kind so each kind creates its reader once; only
        /// RefreshQueue uses this, and it runs on the cutting thread, so there is no lock.
        /// </summary>
        private readonly Dictionary<ITableInStampKind, ITableInStampCutJobReader> _cutJobReaders =
            new Dictionary<ITableInStampKind, ITableInStampCutJobReader>();
        /// <summary>
        /// Keys collected since the loop last woke. TryWaitForWork swaps in a new set instead of
        /// clearing this one, so the loop owns the set it took while handlers fill the next;
        /// repeated events for one instance collapse into one key.
        /// </summary>
        private HashSet<TableInStampContentKey> _changedContentKeys = new HashSet<TableInStampContentKey>();
        /// <summary>
        /// Starts true so the first pass of the loop builds the queue from the project data before
        /// any event arrives.
        /// </summary>
        private bool _refreshRequested = true;
        private bool _disposed;

        public ConcurrentTableInStampBackgroundCutter(
            IConcurrentClientRepository clientRepository,
            IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
            IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache,
            IConcurrentCadContextExecutor contextExecutor,
            IConcurrentTableMeasureDatabaseHolder measureDatabaseHolder,
            IConcurrentStampPartsProvider stampPartsProvider,
            IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator,
            ITableInStampKinds kinds,
            IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory,
            IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory,
            IConcurrentTableInStampLayoutWriter layoutWriter,
            IConcurrentExceptionLogger exceptionLogger)
        {
            Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
            Guard.ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));
            Guard.ThrowIf.Argument.IsNull(dwgViewDataCache, nameof(dwgViewDataCache));
            Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
            Guard.ThrowIf.Argument.IsNull(measureDatabaseHolder, nameof(measureDatabaseHolder));
            Guard.ThrowIf.Argument.IsNull(stampPartsProvider, nameof(stampPartsProvider));
            Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator, nameof(scalingMatrixCalculator));
            Guard.ThrowIf.Argument.IsNull(kinds, nameof(kinds));
            Guard.ThrowIf.Argument.IsNull(tableReferenceBlockPreparerFactory, nameof(tableReferenceBlockPreparerFactory));
            Guard.ThrowIf.Argument.IsNull(documentationRegisterBlockPreparerFactory, nameof(documentationRegisterBlockPreparerFactory));
            Guard.ThrowIf.Argument.IsNull(layoutWriter, nameof(layoutWriter));
            Guard.ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));

            _clientRepository = clientRepository;
            _dwgViewDataCache = dwgViewDataCache;
            _contextExecutor = contextExecutor;
            _measureDatabaseHolder = measureDatabaseHolder;
            _stampPartsProvider = stampPartsProvider;
            _scalingMatrixCalculator = scalingMatrixCalculator;
            _kinds = kinds;
            _tableReferenceBlockPreparerFactory = tableReferenceBlockPreparerFactory;
            _documentationRegisterBlockPreparerFactory = documentationRegisterBlockPreparerFactory;
            _layoutWriter = layoutWriter;
            _exceptionLogger = exceptionLogger;

            // Built before the task starts because CutLoop uses it at once; the MeasureCutting
            // adapter lets the queue run cuts through this instance's CAD context and measure
            // database.
            _queue = new TableInStampCutQueue(
                documentContainer,
                new MeasureCutting(this));
            // Started last, after every field is assigned, so the loop never sees an unset field;
            // LongRunning gives the blocking wait loop its own thread rather than a pool thread.
            _cuttingTask = Task.Factory.StartNew(
                CutLoop,
                CancellationToken.None,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Default);
        }

        /// <summary>
        /// The pack is not read, so several changes within one publication still give a single
        /// refresh; after disposal the event is ignored.
        /// </summary>
        Task IConcurrentEventSubscriber<IDataCacheEntry<ProjectTablesInStampsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            lock (_wakeRoot)
            {
                if (!_disposed)
                {
                    _refreshRequested = true;
                    Monitor.Pulse(_wakeRoot);
                }
            }
            return Task.CompletedTask;
        }

        Task IConcurrentEventSubscriber<IDataCacheEntry<TableViewContent>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
            // Each content type passes its own type into the key, so equal instance ids of
            // different content types stay separate.
            return OnContentChanged<TableViewContent>(pack);
        }

        Task IConcurrentEventSubscriber<IDataCacheEntry<DocumentationRegisterContent>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
            return OnContentChanged<DocumentationRegisterContent>(pack);
        }

        Task IConcurrentEventSubscriber<IDataCacheEntry<WorkingDrawingsRegisterTemplateEntries>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
            return OnContentChanged<WorkingDrawingsRegisterTemplateEntries>(pack);
        }

        Task IConcurrentEventSubscriber<IDataCacheEntry<ReferenceAndAttachedDocumentsRegisterTemplateEntries>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
            return OnContentChanged<ReferenceAndAttachedDocumentsRegisterTemplateEntries>(pack);
        }

        /// <summary>
        /// The flag is set under the lock and pulsed so a loop waiting in TryWaitForWork wakes and
        /// exits, then the token is cancelled to stop a cut in progress, and the source is disposed
        /// only after the thread has ended so no running cut still holds it.
        /// </summary>
        protected override void FreeManagedResources()
        {
            lock (_wakeRoot)
            {
                _disposed = true;
                Monitor.Pulse(_wakeRoot);
            }
            _disposal.Cancel();
            _cuttingTask.WaitAndUnwrapException();
            _disposal.Dispose();
        }

        /// <summary>
        /// Adds one key per message in the pack, paired with TContent, and pulses once for the
        /// whole pack; a pack that arrives after disposal records nothing.
        /// </summary>
        private Task OnContentChanged<TContent>(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
            where TContent : class
        {
            lock (_wakeRoot)
            {
                if (!_disposed)
                {
                    foreach (EventMessage<AnyLevelDataCacheChangedEventArgs> message in pack)
                        _changedContentKeys.Add(new TableInStampContentKey(typeof(TContent), message.EventArgs.InstanceId));
                    Monitor.Pulse(_wakeRoot);
                }
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Each pass first applies content changes, then rebuilds the queue if asked, then cuts at
        /// most one table, so new events are picked up between single cuts. A cancellation caused
        /// by disposal is swallowed and any other exception is logged, so one failing pass does not
        /// end the loop.
        /// </summary>
        private void CutLoop()
        {
            while (TryWaitForWork(out bool refreshRequested, out IReadOnlySet<TableInStampContentKey> changedContentKeys))
            {
                try
                {
                    _queue.RecutTablesWithContent(changedContentKeys);
                    if (refreshRequested)
                        RefreshQueue();
                    _queue.TryCutNext();
                }
                catch (OperationCanceledException) when (_disposal.IsCancellationRequested) { }
                catch (Exception e) { _exceptionLogger.Post(e); }
            }
        }

        /// <summary>
        /// Blocks while there is no reason to run: not disposed, no refresh, no changed keys and no
        /// pending cuts. It takes and resets both requests in one locked step, so a change raised
        /// during a pass lands in the next one, and returns false once disposed even if work is
        /// still recorded, which ends the loop.
        /// </summary>
        private bool TryWaitForWork(out bool refreshRequested, out IReadOnlySet<TableInStampContentKey> changedContentKeys)
        {
            lock (_wakeRoot)
            {
                while (!_disposed && !_refreshRequested && _changedContentKeys.Count == 0 && !_queue.HasPendingCuts)
                    Monitor.Wait(_wakeRoot);
                refreshRequested = _refreshRequested;
                _refreshRequested = false;
                changedContentKeys = _changedContentKeys;
                _changedContentKeys = new HashSet<TableInStampContentKey>();
                return !_disposed;
            }
        }

        /// <summary>
        /// Rebuilds the full job list from the project's stamp table data, skipping sets whose data
        /// is not available. Every table id is collected even when its kind's reader yields no job,
        /// so the queue receives both the tables that exist and the jobs that could be read; a
        /// sheet with three tables where one cannot be read gives three ids and two jobs.
        /// </summary>
        private void RefreshQueue()
        {
            HashSet<FamilyId> tablesInStampFamilyIds = new HashSet<FamilyId>();
            List<TableInStampCutJob> jobs = new List<TableInStampCutJob>();
            foreach (IDataCacheEntry<DocumentationSetTablesInStampsData> set in _clientRepository.GetProjectTablesInStampsData().Sets)
            {
                if (!set.TryGetData(out DocumentationSetTablesInStampsData? setData))
                    continue;
                foreach (SheetTableInStampEntries sheet in setData.Sheets)
                {
                    foreach (IDataCacheEntry<ITableInStampData<ITableInStamp>> tableEntry in sheet.Tables)
                    {
                        tablesInStampFamilyIds.Add(new FamilyId(((IDataCacheEntry)tableEntry).Id));
                        if (GetCutJobReader(_kinds.Of(tableEntry)).TryRead(sheet.SheetId, tableEntry, out TableInStampCutJob? job))
                            jobs.Add(job);
                    }
                }
            }

            _queue.Refresh(tablesInStampFamilyIds, jobs);
        }

        /// <summary>
        /// On first use of a kind, creates its reader from the stamp parts provider, the two block
        /// preparer factories and the layout writer; later calls return the cached reader.
        /// </summary>
        private ITableInStampCutJobReader GetCutJobReader(ITableInStampKind kind)
        {
            if (!_cutJobReaders.TryGetValue(kind, out ITableInStampCutJobReader? reader))
            {
                reader = kind.CreateCutJobReader(
                    _stampPartsProvider,
                    _tableReferenceBlockPreparerFactory,
                    _documentationRegisterBlockPreparerFactory,
                    _layoutWriter);
                _cutJobReaders.Add(kind, reader);
            }
            return reader;
        }

        /// <summary>
        /// Called by the queue through MeasureCutting on the cutting thread. The sheet's view data
        /// may be null when the cache has no entry for the sheet id, and the drawing scale and
        /// document scaling matrix are computed here, outside the CAD context. The status starts as
        /// Cancelled and is replaced only if the executor invokes the delegate, which is given the
        /// disposal token.
        /// </summary>
        private TableInStampCutStatus CutInMeasureDatabase<TSource>(
            TableInStampCutter<TSource> cutter,
            ViewId sheetId,
            TableInStampCutRequest<TSource> request,
            ITableInStampData<ITableInStamp> tableData)
        {
            ISpaceDwgViewData? dwgViewData = _dwgViewDataCache.GetCacheEntryOrNull(sheetId.AsUntyped())?.GetData();
            Prisarix.Common.InternationalSystemOfUnits.PositiveScalar dwgScale = dwgViewData.GetDwgScaleOrDefault();
            TransformationMatrixStruct documentScaling = _scalingMatrixCalculator.Calculate((double)dwgViewData.GetDocumentScaleOrDefault());

            TableInStampCutStatus status = TableInStampCutStatus.Cancelled;
            _contextExecutor.Execute(
                cadEnvironment => status = CutInCadContext(
                    cadEnvironment,
                    cutter,
                    request,
                    tableData,
                    dwgScale,
                    documentScaling),
                _disposal.Token);
            return status;
        }

        /// <summary>
        /// Runs inside the CAD context and returns Failed when no measure database can be provided,
        /// when the cutter reports failure or when anything throws; exceptions are logged here and
        /// do not reach the loop.
        /// </summary>
        private TableInStampCutStatus CutInCadContext<TSource>(
            CadEnvironment cadEnvironment,
            TableInStampCutter<TSource> cutter,
            TableInStampCutRequest<TSource> request,
            ITableInStampData<ITableInStamp> tableData,
            Prisarix.Common.InternationalSystemOfUnits.PositiveScalar dwgScale,
            TransformationMatrixStruct documentScaling)
        {
            try
            {
                if (!_measureDatabaseHolder.TryProvide(cadEnvironment, out CadDatabaseCookie? measureDatabase))
                    return TableInStampCutStatus.Failed;

                using UndoRecordingCookie? undoRecording = measureDatabase.DisableUndoRecording();
                CadController cadController = new CadController(cadEnvironment, new PredefinedDatabaseProvider(measureDatabase));
                return cutter.TryCut(cadController, request, tableData, dwgScale, documentScaling, out _)
                    ? TableInStampCutStatus.Succeeded
                    : TableInStampCutStatus.Failed;
            }
            catch (Exception e)
            {
                _exceptionLogger.Post(e);
                return TableInStampCutStatus.Failed;
            }
        }

        /// <summary>
        /// Adapter handed to the queue; it checks its arguments and forwards each cut to the
        /// owner's CutInMeasureDatabase.
        /// </summary>
        private sealed class MeasureCutting : ITableInStampMeasureCutting
        {
            private readonly ConcurrentTableInStampBackgroundCutter _owner;

            public MeasureCutting(ConcurrentTableInStampBackgroundCutter owner)
            {
                Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));
                _owner = owner;
            }

            public TableInStampCutStatus Cut<TSource>(
                TableInStampCutter<TSource> cutter,
                ViewId sheetId,
                TableInStampCutRequest<TSource> request,
                ITableInStampData<ITableInStamp> tableData)
            {
                Guard.ThrowIf.Argument.IsNull(cutter, nameof(cutter));
                Guard.ThrowIf.Argument.IsNull(request, nameof(request));
                Guard.ThrowIf.Argument.IsNull(tableData, nameof(tableData));
                return _owner.CutInMeasureDatabase(cutter, sheetId, request, tableData);
            }
        }
    }
}
