/*
 * Runs a function behind a modal progress bar and returns its result.
 */
using System;
using Eldeza.Core.Wpf;
using Eldeza.WPF.Controls.ProgressBar;

namespace Eldeza.ProjectExplorer;

public static class ModalWindowServiceExtension
{
    public static T InvokeWithProgressBar<T>(this IModalWindowService modalWindowService,
        Func<T> taskHandler, string progressBarName)
    {
        Guard.ThrowIf.Argument.IsNull(progressBarName, nameof(progressBarName));
        Guard.ThrowIf.Argument.IsNull(taskHandler, nameof(taskHandler));
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));

        // The lambda stores the function's result here, and the local stays default unless the
        // function returns. It is read only after the dialog call returns and the progress bar has
        // been disposed.
        T result = default!;
        using (var progressBar = new ProgressBar(() => result = taskHandler(), progressBarName))
        {
            modalWindowService.ShowDialogOnOwner(progressBar);
        }

        return result;
    }
}
