/*
 * Progress display that, when given a task, runs it on a BackgroundWorker and closes itself when
 * the task ends, however it ends. Exceptions from the task are caught on the worker thread and
 * reported through the static UnhandledException event, so its handlers run on that thread.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Prisarix.Guard;

namespace Eldeza.WPF.Controls.ProgressBar;

public sealed partial class ProgressBar : IDisposable
{
    private readonly BackgroundWorker _backgroundWorker;

    public static event ProgressBarUnhandledExceptionEventHandler? UnhandledException;

    public ProgressBar(TaskHandler taskHandler, string header) : this(header)
    {
        Guard.ThrowIf.Argument.IsNull(taskHandler);
        Guard.ThrowIf.Argument.IsNull(header);

        // Captured on the constructing thread so the worker can marshal Close back to it; Invoke
        // blocks the worker until Close has run.
        var currentDispatcher = Dispatcher.CurrentDispatcher;

        _backgroundWorker.DoWork += (_, _) =>
        {
            try
            {
                taskHandler();
            }
            catch (Exception exception)
            {
                UnhandledException?.Invoke(this, new ProgressBarUnhandledExceptionEventArgs(exception));
            }
            finally
            {
                currentDispatcher.Invoke(Close);
            }
        };

        _backgroundWorker.RunWorkerAsync();
    }

    public ProgressBar(string header)
    {
        Guard.ThrowIf.Argument.IsNull(header);

        InitializeComponent();

        _backgroundWorker = new BackgroundWorker { WorkerSupportsCancellation = false };

        if (ProgressHeaderText is not null)
        {
            ProgressHeaderText.Text = header;
        }
    }

    public void Dispose() => _backgroundWorker.Dispose();

    public delegate void TaskHandler();
}
