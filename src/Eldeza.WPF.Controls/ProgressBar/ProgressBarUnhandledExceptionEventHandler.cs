/*
 * Declares the handler signature for progress bar unhandled-exception events; the sender may be
 * null.
 */
namespace Eldeza.WPF.Controls.ProgressBar;

public delegate void ProgressBarUnhandledExceptionEventHandler(
    object? sender, 
    ProgressBarUnhandledExceptionEventArgs eventArgs
);
