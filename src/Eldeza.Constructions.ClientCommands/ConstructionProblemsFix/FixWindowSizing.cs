/*
 * Sizes the fix windows in two phases. Before layout it caps the height at two thirds of the work
 * area. After loading it switches to manual sizing, removes the cap, sets a minimum height, and
 * pulls the window back inside the work area.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix
{
    internal static class FixWindowSizing
    {
        //Two thirds of the working area height
        private const double OpeningHeightLimitShareOfWorkArea = 2d / 3d;

        /// <summary>
        /// Upper bound for the minimum height set after loading.
        /// </summary>
        private const double MinFittedHeight = 220d;

        internal static void LimitOpeningHeight(Window window)
        {
            Guard.ThrowIf.Argument.IsNull(window, nameof(window));

            window.MaxHeight = SystemParameters.WorkArea.Height * OpeningHeightLimitShareOfWorkArea;
        }

        internal static void KeepFittedHeightAfterLoading(Window window)
        {
            Guard.ThrowIf.Argument.IsNull(window, nameof(window));

            // Queued at Loaded priority so it runs after the pending layout, when ActualHeight and
            // ActualWidth hold the fitted size.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() => KeepFittedHeight(window)));
        }

        private static void KeepFittedHeight(Window window)
        {
            window.SizeToContent = SizeToContent.Manual;
            window.ClearValue(FrameworkElement.MaxHeightProperty);
            // Example: a window fitted at 180 gets MinHeight 180, one fitted at 500 gets 220.
            window.MinHeight = Math.Min(window.ActualHeight, MinFittedHeight);
            KeepOnWorkArea(window);
        }

        private static void KeepOnWorkArea(Window window)
        {
            var workArea = SystemParameters.WorkArea;
            // Only a window whose top-left corner lies in the work area is moved; one placed
            // elsewhere is left where it is.
            if(!workArea.Contains(new Point(window.Left, window.Top)))
                return;

            // Clamps each edge: a window overflowing the right or bottom edge is shifted back, but
            // never beyond the left or top edge.
            window.Left = Math.Max(workArea.Left, Math.Min(window.Left, workArea.Right - window.ActualWidth));
            window.Top = Math.Max(workArea.Top, Math.Min(window.Top, workArea.Bottom - window.ActualHeight));
        }
    }
}
