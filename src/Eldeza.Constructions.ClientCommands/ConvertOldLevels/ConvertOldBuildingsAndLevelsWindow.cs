using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Prisarix.Common;

namespace Eldeza.Constructions.ClientCommands.ConvertOldLevels
{
    /// <summary>
    /// The window converting old buildings and levels to buildings, building sections and levels.
    /// It opens limited to two thirds of the work area and fits its columns to the content once
    /// loaded (<see cref="OnLoaded"/>).
    /// </summary>
    public sealed partial class ConvertOldBuildingsAndLevelsWindow
    {
        /// <summary>
        /// Two thirds of the work area caps the opening size while the window sizes to its content;
        /// the caps are cleared again once fitted.
        /// </summary>
        private const double OpeningSizeLimitShareOfWorkArea = 2.0 / 3;
        /// <summary>
        /// The tree may take at most this share of the opening maximum width, so the details column
        /// keeps room while sizing to content.
        /// </summary>
        private const double TreeWidthLimitShareOfWindow = 0.6;

        public ConvertOldBuildingsAndLevelsWindow(ConvertOldBuildingsAndLevelsViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
            DataContext = viewModel;
            InitializeComponent();

            Rect workArea = SystemParameters.WorkArea;
            // MinWidth wins over the work-area share, so a small screen never gets a maximum below
            // the minimum.
            MaxWidth = Math.Max(MinWidth, (workArea.Width * OpeningSizeLimitShareOfWorkArea));
            MaxHeight = workArea.Height * OpeningSizeLimitShareOfWorkArea;
            TreeColumn.MaxWidth = MaxWidth * TreeWidthLimitShareOfWindow;
        }

        /// <summary>
        /// Fits the window to the content after the first layout pass.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Queued at Loaded priority so the first layout pass has finished and the actual
            // widths read in KeepFittedSize are real.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(KeepFittedSize));
        }

        /// <summary>
        /// Switches to manual sizing, fixes the tree column at its current width, gives the details the rest
        /// and derives the window's minimum size from the fitted layout.
        /// </summary>
        private void KeepFittedSize()
        {
            // Manual sizing comes first; otherwise setting column widths would make the window
            // resize to content again.
            SizeToContent = SizeToContent.Manual;
            TreeColumn.MinWidth = MeasureTreeMinWidth();
            // The fitted width becomes a fixed pixel width so the splitter, not the content,
            // decides the tree width from now on.
            TreeColumn.Width = new GridLength(TreeColumn.ActualWidth);
            DetailsColumn.Width = new GridLength(1, GridUnitType.Star);
            LimitTreeWidth();

            // Subscribed only after the columns are fixed, so limiting never runs against the
            // content-sized layout.
            Panes.SizeChanged += OnPanesSizeChanged;
            ClearValue(MaxWidthProperty);
            ClearValue(MaxHeightProperty);
            // The fitted width minus the details column plus its minimum: e.g. 900 wide with
            // details at 500 and a minimum of 200 gives 600.
            MinWidth = Math.Max(MinWidth, ActualWidth - DetailsColumn.ActualWidth + DetailsColumn.MinWidth);
            // The window's chrome and other content around the panes are kept, the panes shrink to
            // their own minimum.
            MinHeight = ActualHeight - Panes.ActualHeight + Panes.MinHeight;
            // The panes' minimum height now lives in the window's minimum, so the panes themselves
            // no longer need it.
            Panes.ClearValue(MinHeightProperty);
        }

        /// <summary>
        /// The width the tree needs to show the products header whole: the distance from the tree pane's left
        /// edge to the header's right edge, with the header button's padding and margin and the borders on the right.
        /// </summary>
        private double MeasureTreeMinWidth()
        {
            ToggleButton productsHeader = FindProductsHeaderButton();
            Thickness productsHeaderMargin = productsHeader.Margin;
            // The header's right edge in tree-pane coordinates already includes everything to its
            // left; only the right-hand insets are added.
            return ProductsHeader.TranslatePoint(new Point(ProductsHeader.ActualWidth, 0), TreePane).X +
                   productsHeader.Padding.Right + productsHeaderMargin.Right +
                   ProductsSection.BorderThickness.Right + TreePane.BorderThickness.Right;
        }

        /// <summary>
        /// The expander's header button, found by climbing up the visual tree from the header.
        /// </summary>
        private ToggleButton FindProductsHeaderButton()
        {
            DependencyObject visual = VisualTreeHelper.GetParent(ProductsHeader);
            // Assumes the header sits inside a ToggleButton of the expander template; without one
            // the climb reaches the root and GetParent gets null.
            while (!(visual is ToggleButton))
            {
                visual = VisualTreeHelper.GetParent(visual);
            }

            return (ToggleButton)visual;
        }

        /// <summary>
        /// Keeps the tree width within bounds whenever the panes change their size.
        /// </summary>
        private void OnPanesSizeChanged(object sender, SizeChangedEventArgs e)
        {
            LimitTreeWidth();
        }

        /// <summary>
        /// Keeps the details column at least at its minimum width: the tree gets no more than what remains,
        /// but never less than its own minimum.
        /// </summary>
        private void LimitTreeWidth()
        {
            // The width left for the tree once borders, splitter and the details minimum are taken
            // off.
            double widthForPanes = Panes.ActualWidth - Panes.BorderThickness.Left - Panes.BorderThickness.Right -
                                   SplitterColumn.ActualWidth - DetailsColumn.MinWidth;
            // Never below the tree's own minimum, even if the details column then gets less than
            // its minimum.
            TreeColumn.MaxWidth = Math.Max(TreeColumn.MinWidth, widthForPanes);
            // Lowering MaxWidth alone would leave the stored width larger, so a wider tree is cut
            // back explicitly.
            if (TreeColumn.Width.Value > TreeColumn.MaxWidth)
            {
                TreeColumn.Width = new GridLength(TreeColumn.MaxWidth);
            }
        }
    }
}
