/*
 * Keeps a table view's grid data, status text, warnings and selection in step with a background
 * rebuild controller. Setting TableViewId clears the table and queues a rebuild, and a change
 * event for that view queues another. The rebuild result is applied only when its tag matches the
 * tag remembered from the latest request. Selected grid rows are turned into instance ids through
 * the row-to-instances map, stored in the selection set map and published to other views; a
 * different selection published by someone else clears this one. Fields shared by the event
 * handlers and commands are guarded by _syncRoot, and reports use the current table together with
 * a column filter.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.ProductSelectionSet;
using Eldeza.ReportGenerator;
using Eldeza.Sorter;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.DataVisualisation.ContextMenu;
using Eldeza.Windows.Input;
using TableViewContextMenuItem = Eldeza.Specification.Visualization.ViewModel.TableViewContextMenuItem;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Eldeza.TableView.DataVisualisation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentTableViewViewModel :
		IConcurrentTableViewViewModel,
		INotifyPropertyChanged,
		IConcurrentEventSubscriber<IProductTableViewChanged, ProductTableViewChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
		IConcurrentEventSubscriber<IProductTableViewChanged, TableViewRebuildResultEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>,
		IConcurrentEventSubscriber<object, SelectionSetChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>
	{
		private readonly IConcurrentInteractiveReportGenerator _reportGenerator;
		private readonly IModalWindowService _modalWindowService;
		private readonly IConcurrentLocalizeConverter<ReportGeneratingResult> _enumConverter;
		private readonly IConcurrentTableViewRebuildController _tableViewRebuildController;
		private readonly IConcurrentSelectionSetMap _selectionSetMap;
		private readonly IConcurrentEventPublisher _eventPublisher;
		private readonly IConcurrentNotificationLog _notificationLog;
		/// <summary>
		/// Pairs a content-control status flag with its message; each flag present in a rebuild's
		/// status produces one warning, in the order listed here.
		/// </summary>
		private readonly IReadOnlyList<(TableViewContentControlStatus Status, string Message)> _messageForStatus;
		/// <summary>
		/// Handles to the warnings shown for the last applied rebuild; disposing them hides them,
		/// so every update or clear replaces the previous set rather than adding to it.
		/// </summary>
		private readonly List<IHideable> _notifications = new();
		private readonly object _syncRoot = new();
		private TableViewProfile? _profile;
		private DataTable? _dataTable;
		private DataTable? _tableOfMissingData;
		private ViewId? _tableViewId;
		/// <summary>
		/// Maps each row of the built tables to the instance ids it shows; used to turn selected
		/// rows into instances and to find rows again after a rebuild.
		/// </summary>
		private ConstantDictionary<DataRow, ConstantList<InstanceId>> _instancesInRows = ConstantDictionary<DataRow, ConstantList<InstanceId>>.Empty;
		private ConstantSet<InstanceId> _selectedInstances = ConstantSet<InstanceId>.Empty;
		/// <summary>
		/// Columns that appear only in the grid; IsColumnDisplayedInDocument excludes them from
		/// generated reports.
		/// </summary>
		private ConstantSet<string> _columnNamesOnlyInTableView = ConstantSet<string>.Empty;
		private bool _dataLoaded;
		/// <summary>
		/// Tag of the most recent rebuild request; results carrying an older tag are ignored, and
		/// the tag is set to null once its result is consumed, so a repeated result with the same
		/// tag is not applied.
		/// </summary>
		private TableViewRebuildTag? _awaitedRebuildTag;
		private string? _sourceNotFoundMessage;
		private bool _controlElementsFiltering;

		/// <summary>
		/// Column name to width taken from the profile of the last applied rebuild; reset to empty
		/// when the table is cleared.
		/// </summary>
		public ConstantDictionary<string, double> ColumnsWidths { get; private set; } = ConstantDictionary<string, double>.Empty;

		public ConcurrentTableViewViewModel(
			IConcurrentEventPublisher eventPublisher,
			IConcurrentInteractiveReportGenerator reportGenerator,
			IModalWindowService modalWindowService,
			IConcurrentLocalizeConverter<ReportGeneratingResult> enumConverter,
			IConcurrentTableViewRebuildController tableViewRebuildController,
			IConcurrentSelectionSetMap selectionSetMap,
			IConcurrentNotificationLog notificationLog,
			IReadOnlyList<ITableViewGridContextMenuItemProvider> contextMenuItemProviders,
			IConcurrentSorter<ITableViewGridContextMenuItemProvider> contextMenuSorter)
		{
			Guard.ThrowIf.Argument.IsNull(contextMenuSorter, nameof(contextMenuSorter));
			Guard.ThrowIf.Argument.IsNull(contextMenuItemProviders, nameof(contextMenuItemProviders));
			Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
			Guard.ThrowIf.Argument.IsNull(reportGenerator, nameof(reportGenerator));
			Guard.ThrowIf.Argument.IsNull(selectionSetMap, nameof(selectionSetMap));
			Guard.ThrowIf.Argument.IsNull(tableViewRebuildController, nameof(tableViewRebuildController));
			Guard.ThrowIf.Argument.IsNull(enumConverter, nameof(enumConverter));
			Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
			_eventPublisher = eventPublisher;
			_tableViewRebuildController = tableViewRebuildController;
			_reportGenerator = reportGenerator;
			_selectionSetMap = selectionSetMap;
			_notificationLog = notificationLog;
			_modalWindowService = modalWindowService;
			_enumConverter = enumConverter;
			// The predicate reads _columnNamesOnlyInTableView when it is called, so it always
			// reflects the latest applied table.
			IsColumnDisplayedInDocument = GetIsColumnDisplayedInDocument;
			// These three commands can run only while DataLoaded is true. That is, a table is
			// present and no change-triggered rebuild is still awaited.
			ActivateViewCommand = new RelayCommand(
				canExecute: _ => DataLoaded,
				execute: _ => SetViewActive());
			GenerateExcelReportCommand = new RelayCommand(
				canExecute: _ => DataLoaded,
				execute: _ => GenerateExcelReport());
			GenerateWordReportCommand = new RelayCommand(
				canExecute: _ => DataLoaded,
				execute: _ => GenerateWordReport());
			// Anything other than a sequence of objects is ignored, and so are items in the
			// sequence that are not DataRowView.
			SelectItemsCommand = new DelegateCommand(value =>
			{
				if (value is not IEnumerable<object> values)
				{
					return;
				}
				var rows = values.OfType<DataRowView>();
				lock (_syncRoot)
				{
					OnSelectedRowChanged(rows);
				}
			});
			_messageForStatus = new (TableViewContentControlStatus Status, string Message)[]
			{
				(TableViewContentControlStatus.LostInstances, DataProvider.Resources.Strings.DiscrepancyBetweenDataAndContentControl),
				(TableViewContentControlStatus.DuplicatedRows, DataProvider.Resources.Strings.DuplicationInTableViewFoundMessage)
			};
			// The menu is built once, in sorter order; each item's command reads the current
			// selection snapshot each time it is evaluated or run.
			ContextMenuItems = contextMenuSorter
				.Sort(contextMenuItemProviders)
				.Select(CreateContextMenuItem)
				.ToList();
		}

		public ICommand GenerateExcelReportCommand { get; }

		public ICommand GenerateWordReportCommand { get; }

		public ICommand SelectItemsCommand { get; }

		public ICommand ActivateViewCommand { get; }

		public event EventHandler<TableUpdatedEventArgs>? TableUpdated;

		public event EventHandler<TableUpdatedEventArgs>? MissingDataTableUpdated;

		public DataTable? DataTable
		{
			get => _dataTable;
			private set
			{
				// Setting the table also sets DataLoaded, which refreshes StatusMessage.
				_dataTable = value;
				DataLoaded = _dataTable is not null;
				OnPropertyChanged(nameof(DataTable));
			}
		}

		public DataTable? TableOfMissingData
		{
			get => _tableOfMissingData;
			private set
			{
				_tableOfMissingData = value;
				OnPropertyChanged(nameof(TableOfMissingData));
			}
		}

		public ViewId? TableViewId
		{
			get => _tableViewId;
			set
			{
				// Setting the same non-null id again does nothing; any other assignment, including
				// null to null, clears the table.
				if (_tableViewId is not null && _tableViewId.Value.Equals(value))
				{
					return;
				}
				lock (_syncRoot)
				{
					_tableViewId = value;
					SourceNotFoundMessage = null;
					ClearTable();
					if (value is not null)
					{
						// Replacing the awaited tag makes any result still in flight for the
						// previous id be ignored; when the id is null no request is made, and the
						// handlers return early.
						_awaitedRebuildTag = _tableViewRebuildController.EnqueueTableViewForRebuild(value.Value);
					}
				}
			}
		}

		public IReadOnlyList<TableViewContextMenuItem> ContextMenuItems { get; }

		private bool DataLoaded
		{
			get => _dataLoaded;
			set
			{
				_dataLoaded = value;
				OnPropertyChanged(nameof(StatusMessage));
			}
		}

		/// <summary>
		/// Null while data is loaded; otherwise the not-found text if one was set, else the loading
		/// text.
		/// </summary>
		public string? StatusMessage => DataLoaded ? null : SourceNotFoundMessage ?? Resources.Strings.Loading;

		private string? SourceNotFoundMessage
		{
			get => _sourceNotFoundMessage;
			set
			{
				_sourceNotFoundMessage = value;
				OnPropertyChanged(nameof(StatusMessage));
			}
		}

		public bool ControlElementsFiltering
		{
			get => _controlElementsFiltering;
			private set
			{
				_controlElementsFiltering = value;
				OnPropertyChanged(nameof(ControlElementsFiltering));
			}
		}

		/// <summary>
		/// The set is a constant snapshot, so callers can use it after the lock is released.
		/// </summary>
		private ConstantSet<InstanceId> GetSelectedInstancesUnderLock()
		{
			lock (_syncRoot)
			{
				return _selectedInstances;
			}
		}

		private TableViewContextMenuItem CreateContextMenuItem(ITableViewGridContextMenuItemProvider provider)
		{
			return new TableViewContextMenuItem(
				provider.CommandName,
				provider.Icon,
				new RelayCommand(_ => provider.CanExecute(GetSelectedInstancesUnderLock()), _ => provider.Execute(GetSelectedInstancesUnderLock())));
		}

		/// <summary>
		/// Runs under _syncRoot from the rebuild handler. The previous selection is matched against
		/// the new rows before the fields are replaced. If it cannot be fully restored, the
		/// selection is reset and no TableUpdated events are raised.
		/// </summary>
		private void UpdateTable(TableViewProfile profile, DataTableBuildStructure dataTableBuildStructure)
		{
			if (_tableViewId is null)
			{
				return;
			}
			UpdateNotifications(dataTableBuildStructure.ContentControlStatus);
			ColumnsWidths = profile
				.Columns
				.ToConstantDictionary(info => info.Name, info => (double)info.Width);
			// Example: with {A,B} selected and the new table having one row for A and none for B,
			// the row is reselected but only one of two instances is found, so selectionWasReset
			// is true.
			var (rows, missingDataRows, selectionWasReset) = GetSelectedRows(
				dataTableBuildStructure.DataTable.Rows,
				dataTableBuildStructure.TableOfMissingData?.Rows,
				_selectedInstances,
				dataTableBuildStructure.InstancesInRows);
			SourceNotFoundMessage = null;
			DataTable = dataTableBuildStructure.DataTable;
			TableOfMissingData = dataTableBuildStructure.TableOfMissingData;
			ControlElementsFiltering = profile.ContentControl.ControlElementsFilteringByStandard;
			_instancesInRows = dataTableBuildStructure.InstancesInRows;
			_columnNamesOnlyInTableView = dataTableBuildStructure.ColumnNamesOnlyInTableView;
			_profile = profile;
			if (selectionWasReset)
			{
				ResetTableSelection();
				return;
			}
			TableUpdated?.Invoke(this, new TableUpdatedEventArgs(rows));
			MissingDataTableUpdated?.Invoke(this, new TableUpdatedEventArgs(missingDataRows));
		}

		/// <summary>
		/// Called when a rebuild produced no table; shows the reason in StatusMessage and drops
		/// both the table and the selection.
		/// </summary>
		private void ShowSourceNotFound(TableViewStatus status)
		{
			if (_tableViewId is null)
			{
				return;
			}
			SourceNotFoundMessage = GetSourceNotFoundMessage(status);
			ClearTable();
			ResetTableSelection();
		}

		private void ClearTable()
		{
			HideNotifications();
			ColumnsWidths = ConstantDictionary<string, double>.Empty;
			DataTable = null;
			TableOfMissingData = null;
			ControlElementsFiltering = false;
			_instancesInRows = ConstantDictionary<DataRow, ConstantList<InstanceId>>.Empty;
			_columnNamesOnlyInTableView = ConstantSet<string>.Empty;
			_profile = null;
		}

		private static string GetSourceNotFoundMessage(TableViewStatus status)
		{
			// Only the two not-found statuses are expected here; any other value throws.
			return status switch
			{
				TableViewStatus.ProfileNotFound => Resources.Strings.ProfileNotFoundStatusMessage,
				TableViewStatus.ViewNotFound => Resources.Strings.ViewNotFoundStatusMessage,
				_ => throw new ArgumentOutOfRangeException(nameof(status), status, null)
			};
		}

		/// <summary>
		/// Handles rebuild results on the UI thread; a pack can hold several results, and only the
		/// one matching the awaited tag is applied.
		/// </summary>
		Task IConcurrentEventSubscriber<IProductTableViewChanged, TableViewRebuildResultEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(
			EventPack<TableViewRebuildResultEventArgs> pack)
		{
			Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
			lock (_syncRoot)
			{
				if (!TryGetAwaitedEventArgs(pack, out var rebuildResult))
				{
					return Task.CompletedTask;
				}
				if (rebuildResult.TryGetBuiltTable(out var profile, out var dataTableBuildStructure))
				{
					UpdateTable(profile, dataTableBuildStructure);
				}
				else
				{
					ShowSourceNotFound(rebuildResult.Status);
				}
			}
			return Task.CompletedTask;
		}

		private bool TryGetAwaitedEventArgs(
			EventPack<TableViewRebuildResultEventArgs> pack,
			[NotNullWhen(true)] out TableViewRebuildResultEventArgs? rebuildResult)
		{
			rebuildResult = null;
			// Scans the pack in order and takes the first message whose tag matches.
			foreach (var message in pack.ToReadOnly().Select(message => message.EventArgs))
			{
				var tag = message.Tag;
				if (tag == _awaitedRebuildTag)
				{
					_awaitedRebuildTag = null;
					rebuildResult = message;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// May run on any thread. A change to the displayed view queues a fresh rebuild and marks
		/// the data as not loaded. The current table stays in place, while StatusMessage shows the
		/// loading text and the commands are disabled until the result arrives.
		/// </summary>
		Task IConcurrentEventSubscriber<IProductTableViewChanged, ProductTableViewChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(
			EventPack<ProductTableViewChangedEventArgs> pack)
		{
			Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
			lock (_syncRoot)
			{
				if (_tableViewId is not null && DoesPackContainsCurrentViewId(pack))
				{
					_awaitedRebuildTag = _tableViewRebuildController.EnqueueTableViewForRebuild(_tableViewId.Value);
					DataLoaded = false;
				}
			}
			return Task.CompletedTask;
		}

		private bool DoesPackContainsCurrentViewId(EventPack<ProductTableViewChangedEventArgs> pack)
		{
			// True if any message in the pack names the current view.
			foreach (var message in pack.ToReadOnly())
			{
				var viewId = message.EventArgs.ViewId;
				if (viewId == _tableViewId)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Called under _syncRoot from SelectItemsCommand. Rows without an entry in the map add
		/// nothing, and an instance shown in several rows is added once. If the resulting set
		/// equals the current one, nothing is stored or published.
		/// </summary>
		private void OnSelectedRowChanged(IEnumerable<DataRowView> rows)
		{
			if (DataTable is null || _tableViewId is null)
			{
				return;
			}
			var instanceIdsBuilder = ConstantSet.CreateBuilder<InstanceId>(0);
			foreach (var dataRow in rows)
			{
				if (!_instancesInRows.TryGetValue(dataRow.Row, out var instances))
				{
					continue;
				}
				foreach (var instance in instances)
				{
					instanceIdsBuilder.Add(instance);
				}
			}
			var selectedInstances = instanceIdsBuilder.MoveToConstant();
			if (_selectedInstances.SetEquals(selectedInstances))
			{
				return;
			}
			_selectedInstances = selectedInstances;
			_selectionSetMap.Update(_tableViewId.Value, selectedInstances);
			// Passes this as the sender so this view model's own selection handler skips the
			// event.
			_eventPublisher.Publish(typeof(object), new SelectionSetChangedEventArgs(selectedInstances, this));
		}

		/// <summary>
		/// Returns the indexes of rows to reselect in each table, plus whether the selection must
		/// be reset.
		/// </summary>
		private (ConstantList<int> Indexes, ConstantList<int> MissingDataIndexes, bool SelectionWasReset) GetSelectedRows(
			DataRowCollection rows,
			DataRowCollection? missingDataRows,
			ConstantSet<InstanceId> selectedInstances,
			ConstantDictionary<DataRow, ConstantList<InstanceId>> instancesInRows)
		{
			// An empty selection, or two tables that are both empty, counts as a reset with no
			// indexes.
			bool selectionNotFound = (rows.Count == 0 && (missingDataRows is null || missingDataRows.Count == 0)) || selectedInstances.IsEmpty;
			if (selectionNotFound)
			{
				return (ConstantList<int>.Empty, ConstantList<int>.Empty, true);
			}
			var selectedRowsBuilder = ConstantList.CreateBuilder<int>(0);
			var selectedMissingDataRowsBuilder = ConstantList.CreateBuilder<int>(0);
			var reselectedInstances = new HashSet<InstanceId>();
			FillWithSelectedRows(rows, selectedRowsBuilder, reselectedInstances, selectedInstances, instancesInRows);
			if (missingDataRows is not null)
			{
				FillWithSelectedRows(missingDataRows, selectedMissingDataRowsBuilder, reselectedInstances, selectedInstances, instancesInRows);
			}
			return (
				selectedRowsBuilder.MoveToConstant(),
				selectedMissingDataRowsBuilder.MoveToConstant(),
				reselectedInstances.Count != selectedInstances.Count);
		}

		/// <summary>
		/// Adds the index of each row whose instances are all selected and records those instances.
		/// A row for {A,C} with only A selected is skipped and contributes nothing. A row mapped to
		/// an empty list passes All and is added without recording any instance.
		/// </summary>
		private static void FillWithSelectedRows(
			DataRowCollection rows,
			ConstantList<int>.Builder selectedRowsBuilder,
			HashSet<InstanceId> reselectedInstances,
			ConstantSet<InstanceId> selectedInstances,
			ConstantDictionary<DataRow, ConstantList<InstanceId>> instancesInRows)
		{
			for (int index = 0; index < rows.Count; index++)
			{
				if (!instancesInRows.TryGetValue(rows[index], out var rowInstances))
				{
					continue;
				}
				if (rowInstances.All(selectedInstances.Contains))
				{
					selectedRowsBuilder.Add(index);
					reselectedInstances.AddRange(rowInstances.AsReadOnly());
				}
			}
		}

		/// <summary>
		/// Publishes an activation event for the current view; does nothing when no view id is set.
		/// </summary>
		private void SetViewActive()
		{
			lock (_syncRoot)
			{
				if (_tableViewId is not null)
				{
					_eventPublisher.Publish(typeof(object), new ViewActivatedEventArgs(_tableViewId.Value));
				}
			}
		}

		public Predicate<string> IsColumnDisplayedInDocument { get; }

		private bool GetIsColumnDisplayedInDocument(string columnName)
		{
			return !_columnNamesOnlyInTableView.Contains(columnName);
		}

		private void GenerateExcelReport()
		{
			// The field is read once, so the null check and the report use the same table.
			var dataTable = _dataTable;
			if (dataTable is null)
			{
				return;
			}
			_reportGenerator.ReportToExcel(dataTable, IsColumnDisplayedInDocument, ProcessReportResult);
		}

		private void GenerateWordReport()
		{
			// Both values are read under one lock so the table and the template profile come from
			// the same applied rebuild; a Word report needs both.
			DataTable? dataTable;
			TableViewProfile? profile;
			lock (_syncRoot)
			{
				dataTable = _dataTable;
				profile = _profile;
			}
			if (dataTable is null || profile is null)
			{
				return;
			}
			_reportGenerator.ReportToWord(
				dataTable,
				new TemplateData(profile.ExportToWordTemplate.FullPath, new Dictionary<string, string>()),
				IsColumnDisplayedInDocument,
				ProcessReportResult);
		}

		private void ProcessReportResult(ReportGeneratingResult result)
		{
			// Ok shows nothing. Every other result is shown to the user as a localized error
			// message box.
			if (result is not ReportGeneratingResult.Ok)
			{
				_modalWindowService.ShowMessageBox(
					_enumConverter.Convert(result),
					Resources.Strings.Error,
					icon: MessageBoxImage.Error);
			}
		}

		/// <summary>
		/// Only the last message in the pack is used. Messages sent by this instance are ignored.
		/// An identical selection, or having no view id, changes nothing. Otherwise the local
		/// selection is cleared, and both tables are told to select no rows.
		/// </summary>
		public Task OnRaise(EventPack<SelectionSetChangedEventArgs> pack)
		{
			Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
			var message = pack.Last();
			if (((object)message.EventArgs.Sender).Equals(this))
			{
				return Task.CompletedTask;
			}
			lock (_syncRoot)
			{
				if (message.EventArgs.InstanceIds.SetEquals(_selectedInstances) || _tableViewId is null)
				{
					return Task.CompletedTask;
				}
				ResetTableSelection();
				TableUpdated?.Invoke(this, new TableUpdatedEventArgs(ConstantList<int>.Empty));
				MissingDataTableUpdated?.Invoke(this, new TableUpdatedEventArgs(ConstantList<int>.Empty));
				return Task.CompletedTask;
			}
		}

		/// <summary>
		/// Clears the selection and records the empty set in the selection set map; nothing is
		/// published.
		/// </summary>
		private void ResetTableSelection()
		{
			_selectedInstances = ConstantSet<InstanceId>.Empty;
			if (_tableViewId is not null)
			{
				_selectionSetMap.Update(_tableViewId.Value, _selectedInstances);
			}
		}

		private void UpdateNotifications(TableViewContentControlStatus status)
		{
			// Previous warnings are hidden first so a new status does not pile up duplicates.
			HideNotifications();
			_notifications.AddRange(StatusToNotificationMessages(status).Select(message => _notificationLog.ShowOngoingMessage(message)));
		}

		private IEnumerable<OngoingNotificationMessage> StatusToNotificationMessages(TableViewContentControlStatus status)
		{
			// Example: a status holding both LostInstances and DuplicatedRows yields two warnings;
			// a status holding neither yields none.
			return _messageForStatus
				.Where(pair => status.HasFlag(pair.Status))
				.Select(pair => new OngoingNotificationMessage(pair.Message, NotificationLevel.Warning, DateTime.Now));
		}

		private void HideNotifications()
		{
			// Disposing a handle hides its notification; the list is then emptied so the handles
			// are not disposed twice.
			foreach (var notification in _notifications)
			{
				notification.Dispose();
			}
			_notifications.Clear();
		}

		public event PropertyChangedEventHandler? PropertyChanged;

		/// <summary>
		/// The callers pass explicit names, so CallerMemberName only applies when the name is
		/// omitted.
		/// </summary>
		private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
