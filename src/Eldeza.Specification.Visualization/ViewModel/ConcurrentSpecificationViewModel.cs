/*
 * Shows one specification view as a WPF DataTable, keeps the row selection in step with a shared
 * selection set, and turns row-moving commands into order commands sent to the repository. Setting
 * SpecificationViewId, or receiving a cache-change or specification-update event that concerns
 * this view, rebuilds the table under _syncRoot through BuildAndUpdateTable, UpdateTable and
 * CreateDataTable. The rebuild refills the row maps (_rowIds, _chapters, _groups, _groupChapters,
 * _specificationOrder), and the selection commands and row-moving strategies then read those maps.
 * Selected chapters and groups are carried over from the old maps into the new ones. Move and
 * ResetOrder only send commands; the rows change when a later rebuild runs.
 */
using Eldeza.Specification.Visualization.ViewModel.RowMovingStrategies;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Specification.SpecificationData;
using Eldeza.Specification.Visualization.Resources;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ProductSelectionSet;
using Eldeza.ReportGenerator;
using Eldeza.RepositoryCommands.Client;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Extensions;
using CadStrategies = Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy;
using PublicationStrategies = Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy;
using ReportGeneratingResult = Eldeza.ReportGenerator.ReportGeneratingResult;

namespace Eldeza.Specification.Visualization.ViewModel
{
    /// <summary>
    /// The two subscriber interfaces supply the two OnRaise overloads below, and each overload
    /// receives its events as a batch in an EventPack.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    public sealed class ConcurrentSpecificationViewModel
        : IConcurrentSpecificationViewModelToBeDeleted
        , IConcurrentSpecificationViewModel
        , INotifyPropertyChanged
        , IConcurrentEventSubscriber<IDataCacheEntry<SpecificationContent>, AnyLevelDataCacheChangedEventArgs, PublicationStrategies, CadStrategies>
        , IConcurrentEventSubscriber<object, UpdateSpecificSpecificationEventArgs, PublicationStrategies, CadStrategies>
    {
        #region Fields

        /// <summary>
        /// Selection survives a rebuild only if this comparer treats a newly built chapter or group
        /// as equal to the earlier one with the same id or object ids, because CreateDataTable
        /// looks up fresh instances in a set of old ones.
        /// </summary>
        private static readonly SpecificationItemEqualityComparer SpecificationItemEqualityComparer =
            new SpecificationItemEqualityComparer();

        private readonly IConcurrentDataCacheWithCreation<SpecificationContent> _specificationContentDataCache;
        private readonly IConcurrentInteractiveReportGenerator _reportGenerator;
        private readonly ISpecificationTemplateDataCreator _templateDataCreator;
        private readonly IModalWindowService _modalWindowService;
        private readonly IConcurrentLocalizeConverter<ReportGeneratingResult> _enumConverter;
        private readonly IConcurrentSpecificationTableBuilder _specificationTableBuilder;
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IConcurrentSelectionSetMap _selectionSetMap;
        /// <summary>
        /// Null means no table is loaded yet. DataLoaded, StatusMessage and the report and activate
        /// commands all depend on this.
        /// </summary>
        private DataTable? _dataTable;
        private ViewId? _specificationViewId;
        /// <summary>
        /// True only while UpdateTable runs, so that a selection change raised re-entrantly during
        /// the rebuild is ignored.
        /// </summary>
        private bool _isTableUpdating;

        /// <summary>
        /// Guards the view id and all row maps. BuildAndUpdateTable, OnSelectedRowChanged and
        /// UpdateSelection take no lock themselves, so their callers must hold it.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Maps each chapter or group row to the instance ids it stands for. A chapter header row
        /// maps to its empty id list, and separator rows are absent from every map.
        /// </summary>
        private readonly Dictionary<DataRow, IReadOnlyList<InstanceId>> _rowIds =
            new Dictionary<DataRow, IReadOnlyList<InstanceId>>();

        /// <summary>
        /// Chapter header rows, which are rows with no object ids, keyed by their DataRow of the
        /// current table.
        /// </summary>
        private readonly Dictionary<DataRow, SpecificationChapter> _chapters =
            new Dictionary<DataRow, SpecificationChapter>();

        /// <summary>
        /// Group rows, meaning rows that carry object ids, keyed by their DataRow of the current
        /// table.
        /// </summary>
        private readonly Dictionary<DataRow, SpecificationGroup> _groups = new Dictionary<DataRow, SpecificationGroup>();

        /// <summary>
        /// Links each group to the chapter it was listed under, for the moving strategies.
        /// </summary>
        private readonly Dictionary<SpecificationGroup, SpecificationChapter> _groupChapters =
            new Dictionary<SpecificationGroup, SpecificationChapter>();

        /// <summary>
        /// Chapters in the order they appear in the table, handed to the moving strategies as the
        /// current order.
        /// </summary>
        private readonly List<SpecificationChapter> _specificationOrder = new List<SpecificationChapter>();
        /// <summary>
        /// Copied from the built table. While it is true, ResetOrderCommand is disabled.
        /// </summary>
        private bool _isDefaultOrder;

        #endregion

        #region Constructors

        public ConcurrentSpecificationViewModel(
            IConcurrentInteractiveReportGenerator reportGenerator,
            ISpecificationTemplateDataCreator templateDataCreator,
            IModalWindowService modalWindowService,
            IConcurrentLocalizeConverter<ReportGeneratingResult> enumConverter,
            IConcurrentSpecificationTableBuilder specificationTableBuilder,
            IConcurrentEventPublisher eventPublisher,
            IConcurrentSelectionSetMap selectionSetMap,
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentDataCacheWithCreation<SpecificationContent> specificationContentDataCache)
        {
            Guard.ThrowIf.Argument.IsNull(reportGenerator, nameof(reportGenerator));
            Guard.ThrowIf.Argument.IsNull(specificationContentDataCache, nameof(specificationContentDataCache));
            Guard.ThrowIf.Argument.IsNull(templateDataCreator, nameof(templateDataCreator));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            Guard.ThrowIf.Argument.IsNull(enumConverter, nameof(enumConverter));
            Guard.ThrowIf.Argument.IsNull(specificationTableBuilder, nameof(specificationTableBuilder));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(selectionSetMap, nameof(selectionSetMap));
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

            _reportGenerator = reportGenerator;
            _templateDataCreator = templateDataCreator;
            _modalWindowService = modalWindowService;
            _enumConverter = enumConverter;
            _specificationTableBuilder = specificationTableBuilder;
            _eventPublisher = eventPublisher;
            _selectionSetMap = selectionSetMap;
            _commandsClient = commandsClient;
            _specificationContentDataCache = specificationContentDataCache;

            // The getters receive the old index, a maximum index and an offset, and they don't
            // clamp. For example, from index 3 the ten-up getter yields -7. Bounds are therefore
            // left to each strategy's CanMove.
            RowMovingStrategy moveUpStrategy = new RowMovingStrategy(upDirection: true,
                newIndexGetter: (oldIndex, _, _) => oldIndex - 1);
            RowMovingStrategy moveDownStrategy = new RowMovingStrategy(upDirection: false,
                newIndexGetter: (oldIndex, _, _) => oldIndex + 1);
            RowMovingStrategy moveUp10PositionsStrategy = new RowMovingStrategy(upDirection: true,
                newIndexGetter: (oldIndex, _, _) => oldIndex - 10);
            RowMovingStrategy moveDown10PositionsStrategy = new RowMovingStrategy(upDirection: false,
                newIndexGetter: (oldIndex, _, _) => oldIndex + 10);
            // Top moves to the offset itself, and bottom moves to maxIndex minus offset. For
            // example, with maxIndex 9 and offset 2 the bottom target is 7.
            RowMovingStrategy moveToTheTopStrategy = new RowMovingStrategy(upDirection: true,
                newIndexGetter: (_, _, offset) => offset);
            RowMovingStrategy moveToTheBottomStrategy = new RowMovingStrategy(upDirection: false,
                newIndexGetter: (_, maxIndex, offset) => maxIndex - offset);

            // Every CanExecute query runs CanMove, which takes the lock and copies the parameter's
            // rows, so enablement always reflects the current row maps.
            MoveUpCommand = new RelayCommand(
                canExecute: o => CanMove(o, moveUpStrategy),
                execute: o => Move(o, moveUpStrategy));

            MoveDownCommand = new RelayCommand(
                canExecute: o => CanMove(o, moveDownStrategy),
                execute: o => Move(o, moveDownStrategy));

            MoveUpOn10LinesCommand = new RelayCommand(
                canExecute: o => CanMove(o, moveUp10PositionsStrategy),
                execute: o => Move(o, moveUp10PositionsStrategy));

            MoveDownOn10LinesCommand = new RelayCommand(
                canExecute: o => CanMove(o, moveDown10PositionsStrategy),
                execute: o => Move(o, moveDown10PositionsStrategy));

            MoveToTheTopCommand = new RelayCommand(
                canExecute: o => CanMove(o, moveToTheTopStrategy),
                execute: o => Move(o, moveToTheTopStrategy));

            MoveToTheBottomCommand = new RelayCommand(
                canExecute: o => CanMove(o, moveToTheBottomStrategy),
                execute: o => Move(o, moveToTheBottomStrategy));

            // The report and activate commands become available once DataTable is non-null,
            // meaning after the first successful build.
            GenerateExcelReportCommand = new RelayCommand(
                canExecute: _ => DataLoaded, 
                execute: _ => GenerateExcelReport());

            GenerateWordReportCommand = new RelayCommand(
                canExecute: _ => DataLoaded, 
                execute: _ => GenerateWordReport());

            ActivateViewCommand = new RelayCommand(
                canExecute: _ => DataLoaded,
                execute: _ => SetViewActive());
            
            // The parameter is expected to be a sequence of selected items. Items that are not
            // DataRowView are dropped, and a null or non-sequence parameter does nothing.
            SelectItemsCommand = new DelegateCommand(value =>
            {
                if (value is not IEnumerable<object> rowViews)
                {
                    return;
                }

                List<DataRowView> selectedRows = rowViews.OfType<DataRowView>().ToList();

                // The lock is needed because OnSelectedRowChanged reads the row maps and writes
                // the IsSelected flags, which a rebuild on another thread also touches.
                lock (_syncRoot)
                {
                    OnSelectedRowChanged(selectedRows);
                }
            });

            // Enabled only for a loaded table that the builder reported as not being in its
            // default order.
            ResetOrderCommand = new RelayCommand(
                canExecute: _ => DataLoaded && !_isDefaultOrder,
                execute: _ => ResetOrder());
        }

        #endregion

        #region Properties

        /// <summary>
        /// This view model offers no context menu, no missing-data table and no filtering. The
        /// empty add and remove accessors below mean MissingDataTableUpdated never reaches a
        /// subscriber.
        /// </summary>
        public IReadOnlyList<TableViewContextMenuItem> ContextMenuItems => Array.Empty<TableViewContextMenuItem>();

        public ICommand MoveUpCommand { get; }

        public ICommand MoveDownCommand { get; }

        public ICommand MoveUpOn10LinesCommand { get; }

        public ICommand MoveDownOn10LinesCommand { get; }

        public ICommand MoveToTheTopCommand { get; }

        public ICommand MoveToTheBottomCommand { get; }

        public ICommand GenerateExcelReportCommand { get; }

        public ICommand GenerateWordReportCommand { get; }

        public ICommand SelectItemsCommand { get; }
        public ICommand ActivateViewCommand { get; }
        public ICommand ResetOrderCommand { get; }

        public DataTable? DataTable
        {
            get => _dataTable;
            // StatusMessage is derived from the table, so it is announced together with DataTable.
            private set
            {
                _dataTable = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(StatusMessage));
            }
        }

        public DataTable? TableOfMissingData => null;

        public ViewId? SpecificationViewId
        {
            get => _specificationViewId;
            set
            {
                // The equality check runs before taking the lock. Setting null while already null
                // does not return early: the table is cleared and the rebuild returns at once, so
                // StatusMessage shows Loading.
                if (_specificationViewId.HasValue && _specificationViewId.Value.Equals(value))
                {
                    return;
                }

                lock (_syncRoot)
                {
                    _specificationViewId = value;
                    // Clearing first disables the data commands while the rebuild runs. If the
                    // builder fails, DataTable stays null.
                    DataTable = null;
                    BuildAndUpdateTable();
                }
            }
        }

        private bool DataLoaded => _dataTable != null;

        public string? StatusMessage => DataLoaded
            ? null
            : Strings.Loading;

        /// <summary>
        /// Keyed by column name and replaced on every successful rebuild. It is empty until the
        /// first one.
        /// </summary>
        public Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<string, double> ColumnsWidths { get; private set; } =
            Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<string, double>.Empty;

        public bool ControlElementsFiltering => false;

        public event EventHandler<TableUpdatedEventArgs>? TableUpdated;

        public event EventHandler<TableUpdatedEventArgs> MissingDataTableUpdated
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Every column is reported as displayed in the document.
        /// </summary>
        public Predicate<string> IsColumnDisplayedInDocument => _ => true;

        #endregion

        #region Processing command to update model

        /// <summary>
        /// Does nothing when no table is loaded. Every column is exported, and the outcome goes to
        /// ProcessReportResult.
        /// </summary>
        private void GenerateExcelReport()
        {
            if (_dataTable != null)
            {
                _reportGenerator.ReportToExcel(
                    table: _dataTable,
                    isColumnExported: _ => true,
                    processReportResult: ProcessReportResult);
            }
        }

        /// <summary>
        /// Like the Excel report, but it also passes fresh template data from the template creator
        /// on each call.
        /// </summary>
        private void GenerateWordReport()
        {
            if (_dataTable != null)
            {
                _reportGenerator.ReportToWord(
                    table: _dataTable,
                    templateData: _templateDataCreator.Create(),
                    isColumnExported: _ => true,
                    processReportResult: ProcessReportResult);
            }
        }

        /// <summary>
        /// Only a result other than Ok is shown, as a message box whose text is the localized form
        /// of the result.
        /// </summary>
        private void ProcessReportResult(ReportGeneratingResult result)
        {
            if (result != ReportGeneratingResult.Ok)
            {
                _modalWindowService.ShowMessageBox(
                    messageBoxText: _enumConverter.Convert(result),
                    caption: Eldeza.ReportGenerator.Resources.Strings.Error);
            }
        }

        #endregion
        
        #region Processing Commands

        /// <summary>
        /// The table is rebuilt when the pack names the view's own instance id, or any instance id
        /// that is an element of the view's cached content. The content lookup runs only when the
        /// view id is not in the pack. All work is synchronous, so a completed task is returned.
        /// </summary>
        public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

            lock (_syncRoot)
            {
                if (!_specificationViewId.HasValue)
                {
                    return Task.CompletedTask;
                }

                bool hasViewIdInPack = DoesPackContainViewId(pack, _specificationViewId.Value);
                bool isNeedToRebuild = hasViewIdInPack
                   || (TryGetSpecificationContent(out var specificationContent)
                        && HasSpecificationContentAnyInstanceIdOfPack(specificationContent, pack));
                if (!isNeedToRebuild)
                {
                    return Task.CompletedTask;
                }

                BuildAndUpdateTable();
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// A linear scan that stops at the first event whose instance id is a key of the content's
        /// Elements.
        /// </summary>
        private static bool HasSpecificationContentAnyInstanceIdOfPack(
            SpecificationContent specificationContent,
            EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            for (int i = 0; i < pack.Count; i++)
            {
                if (specificationContent.Elements.ContainsKey(pack[i].EventArgs.InstanceId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The view id is compared in its untyped form, the same form used as the cache key in
        /// TryGetSpecificationContent.
        /// </summary>
        private static bool DoesPackContainViewId(EventPack<AnyLevelDataCacheChangedEventArgs> pack, ViewId targetId)
        {
            for (int i = 0; i < pack.Count; i++)
            {
                if (pack[i].EventArgs.InstanceId.Equals(targetId.AsUntyped()))
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// A rebuild happens only when the view's content is in the cache and some event in the
        /// pack names the same specification type.
        /// </summary>
        public Task OnRaise(EventPack<UpdateSpecificSpecificationEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

            lock (_syncRoot)
            {
                if (IsNeedToUpdateTable(pack))
                {
                    BuildAndUpdateTable();
                }
            }

            return Task.CompletedTask;
        }

        private bool IsNeedToUpdateTable(EventPack<UpdateSpecificSpecificationEventArgs> pack)
        {
            if (!TryGetSpecificationContent(out SpecificationContent? specificationContent))
            {
                return false;
            }

            return DoesPackContainSpecificationType(pack, specificationContent);
        }

        /// <summary>
        /// Asks the content cache for the entry keyed by the untyped view id and reports whether
        /// that entry holds data right now. Without a view id, it returns false with a null output.
        /// </summary>
        private bool TryGetSpecificationContent([NotNullWhen(true)] out SpecificationContent? specificationContent)
        {
            if (!SpecificationViewId.HasValue)
            {
                specificationContent = null;
                return false;
            }

            ViewId specificationViewId = SpecificationViewId.Value;
            InstanceId instanceId = specificationViewId.AsUntyped();
            IDataCacheEntry<SpecificationContent> dataCacheEntry = _specificationContentDataCache.GetOrAddDataCacheEntry(instanceId);
            return dataCacheEntry.TryGetData(out specificationContent); 
        }

        private static bool DoesPackContainSpecificationType(
            EventPack<UpdateSpecificSpecificationEventArgs> pack,
            SpecificationContent specificationContent)
        {
            for (int i = 0; i < pack.Count; i++)
            {
                if (pack[i].EventArgs.SpecificationType == specificationContent.Type)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The caller must hold _syncRoot. When the builder cannot produce a table, the current
        /// DataTable, widths and row maps are left as they are.
        /// </summary>
        private void BuildAndUpdateTable()
        {
            if (!_specificationViewId.HasValue)
            {
                return;
            }

            if (_specificationTableBuilder.TryBuildSpecificationTable(_specificationViewId.Value, out ITable? table))
            {
                UpdateTable(table);
            }
        }

        /// <summary>
        /// The finally block makes sure the updating flag is cleared even if building the DataTable
        /// or a TableUpdated handler throws.
        /// </summary>
        private void UpdateTable(ITable table)
        {
            _isTableUpdating = true;

            try
            {
                // Widths are keyed by column name, the same key used for the DataTable columns.
                ColumnsWidths = table.Columns.ToConstantDictionary(
                    c => c.Name,
                    c => c.Width);

                (System.Data.DataTable dataTable, ConstantList<int> chaptersPositions) = CreateDataTable(table);

                // This assignment raises PropertyChanged, and handlers run while _isTableUpdating
                // is still set.
                DataTable = dataTable;
                _isDefaultOrder = table.IsDefaultOrder;

                // The event carries the row indexes of the rows whose selection was restored,
                // counting separator rows.
                TableUpdatedEventArgs eventArgs = new TableUpdatedEventArgs(chaptersPositions);
                TableUpdated?.Invoke(this, eventArgs);
            }
            finally
            {
                _isTableUpdating = false;
            }
        }

        /// <summary>
        /// Builds rows chapter by chapter: first a header row with no object ids, then one row per
        /// group, then a blank separator row. For chapters A with two groups and B with one, rows 0
        /// to 6 are A, group, group, blank, B, group, blank. If A and B's group were selected
        /// before, the positions are 0 and 5.
        /// </summary>
        private (System.Data.DataTable DataTable, ConstantList<int> ChaptersPositions) CreateDataTable(ITable table)
        {
            // Must run before the maps are cleared, because the old selection is read from them.
            HashSet<ISpecificationItem> currentSet = GetCurrentSelectionSet();

            _rowIds.Clear();
            _chapters.Clear();
            _groups.Clear();
            _groupChapters.Clear();
            _specificationOrder.Clear();

            System.Data.DataTable dataTable = new System.Data.DataTable();

            foreach (ColumnData column in table.Columns)
            {
                // Cells hold IRowField objects rather than plain values.
                DataColumn dataColumn = new DataColumn(column.Name, typeof(IRowField));
                dataTable.Columns.Add(dataColumn);
            }

            // Row fields are keyed by column id while DataTable columns are named, so this map
            // translates between them. A duplicate ColumnId makes ToDictionary throw.
            Dictionary<string, string> columnIds = table.Columns.ToDictionary(
                c => c.ColumnId,
                c => c.Name);

            ConstantList<int>.Builder chaptersPositions = ConstantList.CreateBuilder<int>(0);
            int index = 0;

            foreach (ITableChapter chapter in table.Chapters)
            {
                SpecificationChapter? specificationChapter = null;

                foreach (Row row in chapter.Rows)
                {
                    DataRow dataRow = dataTable.NewRow();

                    // A chapter must have exactly one header row, and it must come before its
                    // groups. A second header fails this precondition.
                    if (row.ObjectIds.IsEmpty())
                    {
                        Guard.ThrowIf.Precondition.Failed(specificationChapter == null,
                            "specificationChapter == null");

                        specificationChapter = new SpecificationChapter(chapter.Id);
                        var isSelected = currentSet.Contains(specificationChapter);
                        if (isSelected)
                        {
                            specificationChapter.IsSelected = isSelected;
                            chaptersPositions.Add(index);
                        }
                        _chapters[dataRow] = specificationChapter;
                    }
                    else
                    {
                        // A group row before its chapter's header fails here.
                        Guard.ThrowIf.Precondition.Failed(specificationChapter != null,
                            "specificationChapter != null");

                        SpecificationGroup specificationGroup = new SpecificationGroup(row.ObjectIds);
                        var isSelected = currentSet.Contains(specificationGroup);

                        if (isSelected)
                        {
                            specificationGroup.IsSelected = isSelected;
                            chaptersPositions.Add(index);
                        }
                        specificationChapter!.SpecificationGroups.Add(specificationGroup);
                        _groupChapters[specificationGroup] = specificationChapter;
                        _groups[dataRow] = specificationGroup;
                    }

                    // Both header and group rows are recorded. A header contributes its empty id
                    // list to a selection.
                    _rowIds[dataRow] = row.ObjectIds;

                    foreach (KeyValuePair<string, IRowField> field in row.Fields)
                    {
                        // Fields whose key matches no column id are skipped.
                        if (columnIds.TryGetValue(field.Key, out string? columnName))
                        {
                            dataRow[columnName] = field.Value;
                        }
                    }

                    dataTable.Rows.Add(dataRow);

                    index++;
                }

                // The separator row is in no map, so selecting it changes no flag and adds no ids.
                // It still takes an index.
                dataTable.Rows.Add(dataTable.NewRow());
                index++;

                // A chapter with no rows, or with groups but no header, fails here.
                Guard.ThrowIf.Precondition.Failed(specificationChapter != null,
                    "specificationChapter != null");

                _specificationOrder.Add(specificationChapter!);
            }

            return (dataTable, chaptersPositions.MoveToConstant());
        }

        /// <summary>
        /// Collects the chapters and groups marked selected in the maps of the previous table,
        /// using the id-based comparer.
        /// </summary>
        private HashSet<ISpecificationItem> GetCurrentSelectionSet()
        {
            HashSet<ISpecificationItem> result = new HashSet<ISpecificationItem>(SpecificationItemEqualityComparer);

            foreach (var specificationChapter in _chapters.Values)
            {
                if (specificationChapter.IsSelected)
                {
                    result.Add(specificationChapter);
                }
            }

            foreach (var specificationGroup in _groups.Values)
            {
                if (specificationGroup.IsSelected)
                {
                    result.Add(specificationGroup);
                }
            }

            return result;
        }

        private void OnSelectedRowChanged(List<DataRowView> rows)
        {
            // Skipped during a rebuild or when there is no view. In those cases neither the flags
            // nor the shared selection set change.
            if (_isTableUpdating || !_specificationViewId.HasValue)
            {
                return;
            }

            // Flags are updated first so that a following rebuild can restore this selection.
            UpdateSelection(rows);

            var builder = ConstantSet.CreateBuilder<InstanceId>(0);

            // The ids of all selected rows go into one set. Rows that are not in the current table
            // contribute nothing.
            foreach (DataRowView rowView in rows)
            {
                if (_rowIds.TryGetValue(rowView.Row, out IReadOnlyList<InstanceId>? ids))
                {
                    builder.AddRange(ids);
                }
            }

            ConstantSet<InstanceId> selectionSet = builder.MoveToConstant();

            // The shared map is updated before the event is published. An empty selection
            // publishes an empty set.
            _selectionSetMap.Update(_specificationViewId.Value, selectionSet);
            _eventPublisher.Publish(typeof(object), 
                new SelectionSetChangedEventArgs(selectionSet, sender: this));
        }

        /// <summary>
        /// Clears every flag and then marks only the given rows, so the flags always match the
        /// latest selection exactly.
        /// </summary>
        private void UpdateSelection(IReadOnlyList<DataRowView> rows)
        {
            foreach (var specificationChapter in _chapters.Values)
            {
                specificationChapter.IsSelected = false;
            }

            foreach (var specificationGroup in _groups.Values)
            {
                specificationGroup.IsSelected = false;
            }

            foreach (DataRow row in rows.Select(rowView => rowView.Row))
            {
                if (_chapters.TryGetValue(row, out SpecificationChapter? specificationChapter))
                {
                    specificationChapter.IsSelected = true;
                }
                else
                {
                    if (_groups.TryGetValue(row, out SpecificationGroup? specificationGroup))
                    {
                        specificationGroup.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sends an empty order for the view. The table itself changes only when a later rebuild
        /// runs.
        /// </summary>
        private void ResetOrder()
        {
            if (_specificationViewId.HasValue)
            {
                ViewId viewId = _specificationViewId.Value;
                _commandsClient.SendCommand(new SetSpecificationOrderCommand(viewId, ImmutableDictionary<InstanceId, int>.Empty));
            }
        }

        /// <summary>
        /// Announces activation of this view. Without a view id it does nothing.
        /// </summary>
        private void SetViewActive()
        {
            if (_specificationViewId.HasValue)
            {
                _eventPublisher.Publish(typeof(object),
                    new ViewActivatedEventArgs(_specificationViewId.Value));
            }
        }

        private bool CanMove(object commandParameter, IRowMovingStrategy rowMovingStrategy)
        {
            // The view id is checked before the lock is taken. With no view or an unusable
            // parameter, moving is disabled.
            if (commandParameter is not IEnumerable<object> rowViews || !_specificationViewId.HasValue)
            {
                return false;
            }

            // The strategy reads all row maps, so they must not be swapped by a rebuild during the
            // check.
            lock (_syncRoot)
            {
                List<DataRowView> rows = rowViews.OfType<DataRowView>().ToList();

                return rowMovingStrategy.CanMove(
                    dataRows: rows,
                    chapters: _chapters,
                    specificationOrder: _specificationOrder,
                    groups: _groups,
                    groupChapters: _groupChapters);
            }
        }

        /// <summary>
        /// The strategy turns the selected rows into a new order keyed by instance id, and this
        /// method sends that order as a command. Neither the maps nor the table are changed here.
        /// </summary>
        private void Move(object commandParameter, IRowMovingStrategy rowMovingStrategy)
        {
            if (commandParameter is not IEnumerable<object> rowViews || !_specificationViewId.HasValue)
            {
                return;
            }

            lock (_syncRoot)
            {
                List<DataRowView> rows = rowViews.OfType<DataRowView>().ToList();

                IReadOnlyDictionary<InstanceId, int> newOrder = rowMovingStrategy.Move(
                    dataRows: rows,
                    chapters: _chapters,
                    specificationOrder: _specificationOrder,
                    groups: _groups,
                    groupChapters: _groupChapters);
                var command = new SetSpecificationOrderCommand(_specificationViewId.Value, newOrder);
                _commandsClient.SendCommand(command);
            }
        }

        #endregion
        
        #region Interface INotifyPropertyChanged

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, which is why the DataTable setter
        /// names StatusMessage explicitly.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
