/*
 * Carries the exception thrown by a ProgressBar task to UnhandledException handlers; a null
 * exception is rejected.
 */
using System;
using Prisarix.Guard;

namespace Eldeza.WPF.Controls.ProgressBar;

public sealed class ProgressBarUnhandledExceptionEventArgs : EventArgs
{
    public Exception Exception
    {
        get;
    }

    public ProgressBarUnhandledExceptionEventArgs(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);

        Exception = exception;
    }
}
