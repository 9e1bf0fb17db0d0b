using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Eldeza.Specification.Visualization.ViewModel;
using Prisarix.Common.Guard;

namespace Eldeza.Specification.Visualization.View
{
	/// <summary>
	/// UI для спецификации
	/// </summary>
	public sealed partial class SpecificationControl
	{
		/// <summary>
		/// Название шаблона для столбца
		/// </summary>
		private const string CellTemplate = "CellTemplate";

		/// <summary>
		/// ViewModel 
		/// </summary>
		private readonly IConcurrentSpecificationViewModel _viewModel;

		/// <summary>
		/// Контейнер с прокруткой для основной таблицы
		/// </summary>
		private ScrollViewer _dataGridScrollViewer;

		/// <summary>
		/// Контейнер с прокруткой для таблицы отсутствующих данных
		/// </summary>
		private ScrollViewer _missingDataGridScrollViewer;

		/// <summary>
		/// Флаг процесса синхронизации прокрутки
		/// </summary>
		private bool _isSyncingScroll;

		/// <summary>
		/// Создаёт UI для спецификации
		/// </summary>
		/// <param name="viewModel">ViewModel</param>
		public SpecificationControl(IConcurrentSpecificationViewModel viewModel)
		{
			ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

			_viewModel = viewModel;

			_viewModel.PropertyChanged += OnColumnDataChanged;

			_viewModel.PropertyChanged += ResetHeight;

			// Both update events go to one handler and differ only in which grid receives the
			// selection.
			_viewModel.TableUpdated += (object _, TableUpdatedEventArgs args) 
				=> OnTableUpdated(SpecificationDataGrid, args);

			_viewModel.MissingDataTableUpdated += (object _, TableUpdatedEventArgs args)
				=> OnTableUpdated(SpecificationMissingDataGrid, args);

			InitializeComponent();

			// The DataContext is assigned after InitializeComponent, so bindings declared in
			// markup resolve against the view model.
			DataContext = _viewModel;

			// The grids are created from markup, so they can only be checked after
			// InitializeComponent.
			ThrowIf.Field.IsNull(SpecificationDataGrid, nameof(SpecificationDataGrid));

			ThrowIf.Field.IsNull(SpecificationMissingDataGrid, nameof(SpecificationMissingDataGrid));

			SpecificationDataGrid.AutoGeneratingColumn += OnAutoGeneratingColumn;

			SpecificationDataGrid.KeyDown += OnKeyDown;

			SpecificationMissingDataGrid.AutoGeneratingColumn += OnAutoGeneratingColumn;

			SpecificationMissingDataGrid.KeyDown += OnKeyDown;

			// The inner ScrollViewer exists only after the grid's template is applied, so the
			// lookup waits for Loaded.
			SpecificationDataGrid.Loaded += OnDataGridLoaded;

			SpecificationMissingDataGrid.Loaded += OnMissingDataGridLoaded;
		}

		private void OnDataGridLoaded(object sender, RoutedEventArgs e)
		{
			_dataGridScrollViewer = GetScrollViewer(SpecificationDataGrid);
			if (_dataGridScrollViewer != null)
			{
				_dataGridScrollViewer.ScrollChanged += OnDataGridScrollChanged;
			}
		}

		private void OnMissingDataGridLoaded(object sender, RoutedEventArgs e)
		{
			_missingDataGridScrollViewer = GetScrollViewer(SpecificationMissingDataGrid);
			if (_missingDataGridScrollViewer != null)
			{
				_missingDataGridScrollViewer.ScrollChanged += OnMissingDataGridScrollChanged;
			}
		}

		/// <summary>
		/// Searches the visual tree breadth-first and returns the shallowest ScrollViewer, which is
		/// the element itself if it is one, or null if there is none.
		/// </summary>
		private static ScrollViewer GetScrollViewer(DependencyObject element)
		{
			Queue<DependencyObject> queue = new Queue<DependencyObject>();
			queue.Enqueue(element);

			while (queue.Count > 0)
			{
				DependencyObject current = queue.Dequeue();
				if (current is ScrollViewer viewer)
				{
					return viewer;
				}

				int childrenCount = VisualTreeHelper.GetChildrenCount(current);
				for (int i = 0; i < childrenCount; i++)
				{
					DependencyObject child = VisualTreeHelper.GetChild(current, i);
					queue.Enqueue(child);
				}
			}

			return null;
		}

		private void OnDataGridScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			// Scrolling the other viewer raises its ScrollChanged, and that handler would scroll
			// this viewer back. The flag stops this echo, and UpdateLayout applies the new offset
			// while the flag is still set. Only the horizontal offset is mirrored, so each grid
			// keeps its own vertical scroll.
			if (_isSyncingScroll || _missingDataGridScrollViewer == null)
				return;

			_isSyncingScroll = true;
			_missingDataGridScrollViewer.ScrollToHorizontalOffset(e.HorizontalOffset);
			_missingDataGridScrollViewer.UpdateLayout();
			_isSyncingScroll = false;
		}

		private void OnMissingDataGridScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			if (_isSyncingScroll || _dataGridScrollViewer == null)
				return;

			_isSyncingScroll = true;
			_dataGridScrollViewer.ScrollToHorizontalOffset(e.HorizontalOffset);
			_dataGridScrollViewer.UpdateLayout();
			_isSyncingScroll = false;
		}

		private void OnTableUpdated(DataGrid dataGrid, TableUpdatedEventArgs eventArgs)
		{
			// Old selection is dropped first. RowToSelect holds positions in dataGrid.Items, so
			// {0, 2} selects the first and third rows; an index beyond Items.Count throws.
			dataGrid.SelectedItems.Clear();

			foreach (int rowIndex in eventArgs.RowToSelect)
			{
				object item = dataGrid.Items[rowIndex];
				dataGrid.SelectedItems.Add(item);
			}
		}

		private void OnKeyDown(object sender, KeyEventArgs? eventArgs)
		{
			// Enter clears the selection in both grids, whichever grid raised the key.
			if (eventArgs is { Key: Key.Enter })
			{
				SpecificationDataGrid.UnselectAll();
				SpecificationMissingDataGrid.UnselectAll();
			}
		}

		/// <summary>
		/// Задаёт шаблон для отображаемого значения (RowField). Также задаёт название столбца при необходимости.
		/// </summary>
		/// <param name="sender">Отправитель</param>
		/// <param name="eventArgs">Аргументы</param>
		private void OnAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs? eventArgs)
		{
			// Only IRowField properties get a template column; other properties keep the column
			// the grid generated.
			if (eventArgs != null && eventArgs.PropertyType == typeof(Specification.SpecificationData.IRowField))
			{
				var templateColumn = new DataGridTemplateColumn
				{
					CellTemplate = (DataTemplate)FindResource(CellTemplate)
				};

				if (eventArgs.Column?.Header is string header)
				{
					// Width is looked up by the generated header before it is replaced; with no
					// entry, the column keeps the default width.
					if (_viewModel.ColumnsWidths.TryGetValue(header, out double width))
					{
						templateColumn.Width = width;
					}
				}

				eventArgs.Column = templateColumn;
				eventArgs.Column.Header = eventArgs.PropertyName;
			}
		}

		/// <summary>
		/// Обновляет данные при изменении DataTable
		/// </summary>
		/// <param name="sender">Источник</param>
		/// <param name="args">Аргументы</param>
		private void OnColumnDataChanged(object sender, PropertyChangedEventArgs? args)
		{
			// Assigning the same object again would not refresh anything, so setting null first
			// forces every binding to re-evaluate against the new table.
			if (args != null && string.Equals(args.PropertyName, nameof(_viewModel.DataTable), StringComparison.Ordinal))
			{
				DataContext = null;
				DataContext = _viewModel;
			}
		}

		private void ResetHeight(object sender, PropertyChangedEventArgs? args)
		{
			if (args is null || !string.Equals(args.PropertyName, nameof(_viewModel.TableOfMissingData), StringComparison.Ordinal))
			{
				return;
			}

			// Heights are reset only when the missing-data row holds a locally set height; a
			// height from any other source is left alone.
			if (DependencyPropertyHelper.GetValueSource(MissingDataRowDefinition, RowDefinition.HeightProperty).BaseValueSource == BaseValueSource.Local)
			{
				DataRowDefinition.ClearValue(RowDefinition.HeightProperty);
				MissingDataRowDefinition.ClearValue(RowDefinition.HeightProperty);

				DataRowDefinition.Height = new GridLength(1, GridUnitType.Star);
				MissingDataRowDefinition.Height = GetGridLengthByDataTable(_viewModel.TableOfMissingData);
			}
		}

		/// <summary>
		/// A null table gives height 0, which hides the row. An empty table gives Auto, sized to
		/// its headers. A table with rows gives 1*, which shares the space equally with the main
		/// row's 1*.
		/// </summary>
		private GridLength GetGridLengthByDataTable(DataTable? dataTable)
		{
			if (dataTable is null)
			{
				return new GridLength(0);
			}

			return dataTable.Rows.Count == 0 ? GridLength.Auto : new GridLength(1, GridUnitType.Star);
		}
	}
}
