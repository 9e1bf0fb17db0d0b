/*
 * Sizes a dialog to its content when it opens, then lets the user resize it and keeps a
 * construction plan fitted into the space left in the result pane. The constructor caps the size
 * at half of the primary work area. The load handler fits the result column to its widest row and
 * reserves plan height, then posts FinishOpening, which switches to manual sizing, fits the plan,
 * pulls the window into the work area and focuses the selected tree node. FitPlan does nothing
 * until SizeToContent is Manual, so it only responds to scroll changes after FinishOpening. The
 * mouse handlers forward highlight, zoom, pan and whole-plan requests to the result view model,
 * and _planDragPoint carries the drag position from button down to each move.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Eldeza.Import.Commands.IfcModelConstructions;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions
{
    internal sealed partial class IfcModelConstructionChoiceWindow : Window
    {
        /// <summary>
        /// Caps the opening size: a 1920 x 1040 work area gives MaxWidth 960 and MaxHeight 520,
        /// unless MinWidth or MinHeight is larger.
        /// </summary>
        private const double OpeningSizeLimitShareOfWorkArea = 0.5;
        /// <summary>
        /// Share of the window width that caps both the tree column and the fitted result column.
        /// </summary>
        private const double ColumnWidthLimitShareOfWindow = 0.5;

        /// <summary>
        /// Element names looked up in each result row's template; they must match the names in that
        /// template, or the cell measures as 0.
        /// </summary>
        private const string ElevationCellName = "ElevationCell";
        private const string NodeCellName = "NodeCell";
        private const string ConstructionCellName = "ConstructionCell";

        private readonly IfcModelConstructionChoiceViewModel _viewModel;

        /// <summary>
        /// Last pointer position within PlanField during a captured drag; each move pans by the
        /// difference and then replaces it.
        /// </summary>
        private Point _planDragPoint;

        public IfcModelConstructionChoiceWindow(IfcModelConstructionChoiceViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel);
            _viewModel = viewModel;
            DataContext = viewModel;

            InitializeComponent();

            Rect workArea = SystemParameters.WorkArea;
            // Math.Max keeps the cap from falling below the minimum size set in the markup.
            MaxWidth = Math.Max(MinWidth, workArea.Width * OpeningSizeLimitShareOfWorkArea);
            MaxHeight = Math.Max(MinHeight, workArea.Height * OpeningSizeLimitShareOfWorkArea);

            TreeColumn.MaxWidth = MaxWidth * ColumnWidthLimitShareOfWindow;

            // GetPlanChromeWidth reads only Margin and BorderThickness, which are set once
            // InitializeComponent returns, so no layout pass is needed here.
            ResultColumn.MinWidth = 374 + GetPlanChromeWidth();
            ResultColumn.Width = new GridLength(ResultColumn.MinWidth);
        }

        /// <summary>
        /// Rounds down to whole pixels and clamps at zero, e.g. 123.7 gives 123 and -4.2 gives 0.
        /// </summary>
        private static double FloorToNonNegative(double value) => Math.Max(0, Math.Floor(value));

        private static double MeasureCellWidth(ContentPresenter row, string cellName)
        {
            // Gives 0 when the row has no template, the name is not found or the element is not a
            // FrameworkElement. DesiredSize holds a value only after a Measure, which
            // MeasureRowsWidth runs first.
            return (row.ContentTemplate?.FindName(cellName, row) as FrameworkElement)?.DesiredSize.Width ?? 0;
        }

        [SuppressMessage("Design", "PH_P031:For Each on IEnumerable", Justification = "Recursive search with early return")]
        private static TreeViewItem? FindSelectedItem(ItemContainerGenerator generator, ItemCollection items)
        {
            foreach (object item in items)
            {
                if (generator.ContainerFromItem(item) is not TreeViewItem container)
                    continue;

                if (container.IsSelected)
                    return container;

                TreeViewItem? selected = FindSelectedItem(container.ItemContainerGenerator, container.Items);
                if (selected != null)
                    return selected;
            }

            return null;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The column width must be final before UpdateLayout, so that ReservePlanHeight reads
            // the extent height at that width.
            FitResultColumn();
            UpdateLayout();

            ReservePlanHeight();

            // Posting at Loaded priority runs FinishOpening after the pending layout, so the
            // window has already taken its content size.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)FinishOpening);
        }

        private void ReservePlanHeight()
        {
            // Without a plan there is no height to reserve.
            if (!_viewModel.Result.HasPlan)
                return;

            Thickness resultMargin = ResultScroll.Padding;

            // Extent of 300 with padding 8 + 8 and plan chrome of 20 gives a maxHeight of 296,
            // with no free height.
            double contentHeight = ResultScroll.ExtentHeight + resultMargin.Top + resultMargin.Bottom;
            _viewModel.FitPlanInto(NewAvailablePlanSize(freeHeight: 0, contentHeight - GetPlanChromeHeight()));
        }

        private void FinishOpening()
        {
            // KeepFittedSize must come first, because FitPlan returns early until SizeToContent is
            // Manual.
            KeepFittedSize();
            UpdateLayout();

            FitPlan();
            // Clamping after FitPlan and UpdateLayout means ActualWidth and ActualHeight already
            // hold the final size.
            ClampIntoPrimaryWorkArea();

            RevealAndFocusSelectedNode();
        }

        private void FitResultColumn()
        {
            Thickness resultMargin = ResultScroll.Padding;

            // Rows of 500 with padding 10 + 10 and a scroll bar of 17 need 537. With MaxWidth 960
            // that is cut to 480, and then raised back to MinWidth if MinWidth is larger.
            double requiredWidth = MeasureRowsWidth() + resultMargin.Left + resultMargin.Right
                + SystemParameters.VerticalScrollBarWidth;

            double limited = Math.Min(requiredWidth, MaxWidth * ColumnWidthLimitShareOfWindow);
            ResultColumn.Width = new GridLength(Math.Max(limited, ResultColumn.MinWidth));
        }

        [SuppressMessage("Design", "PH_P031:For Each on IEnumerable", Justification = "Each for cells one collection")]
        private double MeasureRowsWidth()
        {
            // An unbounded measure makes every cell report its natural width. Rows without a
            // generated container are skipped below.
            ResultRows.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            double cellWidth = 0, elevationWidth = 0;
            for (int i = 0; i < ResultRows.Items.Count; i++)
            {
                if (ResultRows.ItemContainerGenerator.ContainerFromIndex(i) is not ContentPresenter row)
                    continue;

                // Node and construction cells share one maximum, so both columns get the same
                // width, while the elevation width is tracked on its own.
                cellWidth = Math.Max(cellWidth, MeasureCellWidth(row, NodeCellName));
                cellWidth = Math.Max(cellWidth, MeasureCellWidth(row, ConstructionCellName));
                elevationWidth = Math.Max(elevationWidth, MeasureCellWidth(row, ElevationCellName));
            }

            int rowCellCount = _viewModel.Result.ShowsConstructionColumn ? 2 : 1;
            // A cell width of 150 and an elevation width of 60 give 2 * 150 + 60 = 360 with the
            // construction column, or 210 without it.
            return rowCellCount * cellWidth + elevationWidth;
        }

        private void KeepFittedSize()
        {
            // Keeps the size reached by SizeToContent, and clears the opening caps so the user can
            // resize beyond half of the work area.
            SizeToContent = SizeToContent.Manual;
            ClearValue(MaxWidthProperty);
            ClearValue(MaxHeightProperty);

            // Moves the minimum from Panes to the window: an ActualHeight of 600, Panes at 450 and
            // a Panes.MinHeight of 200 give a MinHeight of 350.
            MinHeight = ActualHeight - Panes.ActualHeight + Panes.MinHeight;
            Panes.ClearValue(MinHeightProperty);

            // The tree column keeps its current pixel width and the result column takes the
            // remaining star space, so resizing the window changes only the result column.
            TreeColumn.Width = new GridLength(TreeColumn.ActualWidth);
            ResultColumn.Width = new GridLength(1, GridUnitType.Star);

            KeepTreeColumnMaxWidth();
            Panes.SizeChanged += OnPanesSizeChanged;
        }

        private void KeepTreeColumnMaxWidth()
        {
            // Panes 900 wide with borders 1 + 1, a splitter of 5 and a result MinWidth of 400 give
            // a tree MaxWidth of 493, never below TreeColumn.MinWidth.
            double panesContentWidth = Panes.ActualWidth - Panes.BorderThickness.Left - Panes.BorderThickness.Right;
            TreeColumn.MaxWidth = Math.Max(TreeColumn.MinWidth,
                panesContentWidth - PaneSplitter.ActualWidth - ResultColumn.MinWidth);
        }

        private void OnPanesSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
                KeepTreeColumnMaxWidth();
        }

        private void ClampIntoPrimaryWorkArea()
        {
            Rect workArea = SystemParameters.WorkArea;
            // Only a window whose top-left corner lies in the primary work area is clamped; one
            // placed elsewhere is left as it is.
            if (!workArea.Contains(new Point(Left, Top)))
                return;

            // Work area 0 to 1920, Left 1700 and width 400 give Min(1700, 1520) = 1520, so the
            // right edge comes back into view.
            Left = Math.Max(workArea.Left, Math.Min(Left, workArea.Right - ActualWidth));
            Top = Math.Max(workArea.Top, Math.Min(Top, workArea.Bottom - ActualHeight));
        }

        private void OnAcceptClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window that was opened with ShowDialog.
            DialogResult = true;
        }

        private void OnRowMouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is FrameworkElement { DataContext: IfcModelConstructionRowViewModel row })
                HighlightFileBuildingOrClear(row.FileBuildingNumber);
        }

        private void OnBuildingMouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is FrameworkElement { DataContext: IfcModelConstructionPlanBuildingViewModel building })
                HighlightFileBuildingOrClear(building.FileBuildingNumber);
        }

        private void OnFileBuildingMouseLeave(object sender, MouseEventArgs e)
        {
            _viewModel.Result.ClearHighlight();
        }

        private void HighlightFileBuildingOrClear(IfcModelImportedConstructionTree.NodeNumber? fileBuildingNumber)
        {
            // A row or building with no file building number clears the highlight instead.
            if (fileBuildingNumber is IfcModelImportedConstructionTree.NodeNumber number)
                _viewModel.Result.HighlightFileBuilding(number);
            else
                _viewModel.Result.ClearHighlight();
        }

        private void OnPlanMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Zooms around the pointer position in PlanField; marking the event handled keeps
            // ancestors from also acting on the wheel.
            _viewModel.Result.ZoomPlan(e.GetPosition(PlanField), e.Delta);
            e.Handled = true;
        }

        private void OnPlanMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The first click of a double click has already started a drag capture, so the capture
            // is released before the whole plan is shown.
            if (e.ClickCount == 2)
            {
                PlanField.ReleaseMouseCapture();
                _viewModel.Result.ShowWholePlan();
                return;
            }

            _planDragPoint = e.GetPosition(PlanField);
            // The cursor changes only if capture succeeded; OnPlanLostMouseCapture restores it
            // whichever way the capture ends.
            if (PlanField.CaptureMouse())
                PlanField.Cursor = Cursors.SizeAll;
        }

        private void OnPlanMouseMove(object sender, MouseEventArgs e)
        {
            if (!PlanField.IsMouseCaptured)
                return;

            Point current = e.GetPosition(PlanField);
            // Moving from (100, 50) to (110, 45) pans by (10, -5).
            _viewModel.Result.PanPlan(current - _planDragPoint);
            _planDragPoint = current;
        }

        private void OnPlanMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PlanField.ReleaseMouseCapture();
        }

        private void OnPlanLostMouseCapture(object sender, MouseEventArgs e)
        {
            PlanField.ClearValue(CursorProperty);
        }

        private void OnResultScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // ScrollChanged bubbles up from nested scroll viewers; only changes in ResultScroll
            // itself count.
            if (e.OriginalSource != ResultScroll)
                return;

            // Horizontal offset and extent changes leave the plan fit as it is.
            if (e.ExtentHeightChange != 0 || e.ViewportHeightChange != 0 || e.ViewportWidthChange != 0)
                FitPlan();
        }

        private void FitPlan()
        {
            if (SizeToContent != SizeToContent.Manual || !_viewModel.Result.HasPlan)
                return;

            // Free height is negative when content overflows. A viewport of 500, an extent of 420
            // and a plan height of 150 offer 230; a pane of 800 with chrome of 20 caps this at
            // 380.
            double freeHeight = ResultScroll.ViewportHeight - ResultScroll.ExtentHeight;
            _viewModel.FitPlanInto(NewAvailablePlanSize(
                freeHeight: PlanField.ActualHeight + freeHeight,
                maxHeight: ResultPane.ActualHeight / 2 - GetPlanChromeHeight()));
        }

        private IfcModelConstructionPlanAvailableSize NewAvailablePlanSize(double freeHeight, double maxHeight)
        {
            // Every dimension is floored and kept non-negative, and the width is the result pane
            // minus the plan's horizontal chrome.
            return new IfcModelConstructionPlanAvailableSize(
                width: FloorToNonNegative(ResultPane.ActualWidth - GetPlanChromeWidth()),
                freeHeight: FloorToNonNegative(freeHeight),
                maxHeight: FloorToNonNegative(maxHeight));
        }

        private double GetPlanChromeWidth()
        {
            // Horizontal margins and borders around the plan; they are used for both the result
            // column minimum and the available plan width.
            return PlanPane.Margin.Left + PlanPane.Margin.Right
                + PlanPane.BorderThickness.Left + PlanPane.BorderThickness.Right
                + PlanField.Margin.Left + PlanField.Margin.Right;
        }

        private double GetPlanChromeHeight()
        {
            return PlanPane.Margin.Top + PlanPane.Margin.Bottom
                + PlanPane.BorderThickness.Top + PlanPane.BorderThickness.Bottom
                + PlanField.Margin.Top + PlanField.Margin.Bottom;
        }

        private void RevealAndFocusSelectedNode()
        {
            // Runs after layout, so tree containers for the expanded items have been generated.
            TreeViewItem? selected = FindSelectedItem(ChoiceTree.ItemContainerGenerator, ChoiceTree.Items);
            if (selected == null)
                return;

            selected.BringIntoView();
            selected.Focus();
        }
    }
}
