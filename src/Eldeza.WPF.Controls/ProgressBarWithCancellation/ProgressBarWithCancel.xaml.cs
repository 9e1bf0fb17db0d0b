/*
 * Progress display whose Cancel button calls Cancel on a CancellationTokenSource supplied by the
 * caller, so work observing its token can stop.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Prisarix.Guard;

namespace Eldeza.WPF.Controls.ProgressBarWithCancellation;

public sealed partial class ProgressBarWithCancel : IDisposable
{
    private readonly CancellationTokenSource _cancellationTokenSource;
    private readonly BackgroundWorker _backgroundWorker;

    public ProgressBarWithCancel(CancellationTokenSource tokenSource, string header)
    {
        Guard.ThrowIf.Argument.IsNull(tokenSource);
        Guard.ThrowIf.Argument.IsNull(header);

        InitializeComponent();

        if (ProgressHeaderText is not null)
        {
            ProgressHeaderText.Text = header;
        }

        _backgroundWorker = new BackgroundWorker { WorkerSupportsCancellation = true };
        _cancellationTokenSource = tokenSource;
    }

    private void CancelOnClick(object sender, RoutedEventArgs e) => _cancellationTokenSource.Cancel();

    /// <summary>
    /// Disposes the supplied token source too, so the control owns it from construction; cancelling
    /// that source after this call throws ObjectDisposedException.
    /// </summary>
    public void Dispose()
    {
        _cancellationTokenSource.Dispose();
        _backgroundWorker.Dispose();
    }
}
