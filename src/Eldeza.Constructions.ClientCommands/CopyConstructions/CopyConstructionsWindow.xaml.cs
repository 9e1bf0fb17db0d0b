using System;
using System.Windows;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions
{
    public sealed partial class CopyConstructionsWindow : Window
    {
        /// <summary>
        /// The largest share of the usable screen area a copy dialog window may open with.
        /// </summary>
        /// <remarks>
        /// The limit applies only while the window opens; it is lifted once the window is loaded.
        /// </remarks>
        private const double OpeningSizeLimitShareOfWorkArea = 2.0 / 3;

        public CopyConstructionsWindow(CopyConstructionsViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

            DataContext = viewModel;
            InitializeComponent();

            var workArea = SystemParameters.WorkArea;
            // Width never goes below MinWidth; height has no such floor. For example, a 1920×1080
            // work area gives at most 1280×720.
            MaxWidth = Math.Max(MinWidth, workArea.Width * OpeningSizeLimitShareOfWorkArea);
            MaxHeight = workArea.Height * OpeningSizeLimitShareOfWorkArea;
        }

        /// <summary>
        /// Takes over the size from the content.
        /// </summary>
        /// <remarks>
        /// After the first layout the window is sized manually and the opening limits are lifted.
        /// </remarks>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The opening SizeToContent is switched off before the limits are cleared, so the
            // window keeps its size instead of growing to its content.
            SizeToContent = SizeToContent.Manual;
            ClearValue(MaxWidthProperty);
            ClearValue(MaxHeightProperty);

            // Both columns keep the widths they opened with.
            ListColumn.Width = new GridLength(ListColumn.ActualWidth, GridUnitType.Pixel);
            // Star or auto columns would be sized again by later layout; pixel widths keep the
            // opened size.
            DetailsColumn.Width = new GridLength(DetailsColumn.ActualWidth, GridUnitType.Pixel);

            // The window may not shrink below everything besides the panes plus the minimal height of the panes.
            MinHeight = ActualHeight - Panes.ActualHeight + Panes.MinHeight;
            // The panes' own minimum is cleared after it has been moved to the window, so it no
            // longer constrains them.
            Panes.ClearValue(MinHeightProperty);
        }
    }
}
