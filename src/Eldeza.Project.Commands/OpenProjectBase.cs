/*
 * Shared loop for commands that ask the user for a project configuration and then open or create a
 * project from it. Subclasses supply the configuration source, the operation and the error
 * caption. ExecuteAsync repeats asking and opening until the user cancels or the operation
 * succeeds, and shows each failure in a message box.
 */
using System.Windows;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.Project.Commands;

[LogCalls]
internal abstract class OpenProjectBase
{
    protected readonly IModalWindowService ModalWindowService;

    protected abstract string ErrorMessageTitle { get; }
    protected abstract IProjectConfiguration? GetProjectConfiguration();
    protected abstract Task<ProjectManipulationResult> OpenProjectAsync(IProjectConfiguration projectConfiguration);

    protected OpenProjectBase(IModalWindowService modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));

        ModalWindowService = modalWindowService;
    }

    protected async Task ExecuteAsync()
    {
        // There is no retry limit. The loop ends only on a null configuration, on success, or on
        // an exception.
        while (true)
        {
            var projectConfiguration = GetProjectConfiguration();
            if (projectConfiguration is null)
                break;

            // ConfigureAwait(true) resumes on the captured synchronization context. The message
            // box below and the next GetProjectConfiguration dialog then run there.
            var result = await OpenProjectAsync(projectConfiguration).ConfigureAwait(true);
            if (result.IsSuccess)
                break;

            ModalWindowService.ShowMessageBox(result.GetErrorMessage(), ErrorMessageTitle);
        }
    }
}
