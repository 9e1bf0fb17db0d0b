/*
 * Holds back application quit while a project is open or the project manager is busy.
 * IsQuitAllowed is the quick synchronous check. TryPrepareForQuitAsync does the actual work: it
 * takes the busy lock, closes any open project and reports failure as a result carrying a message
 * rather than throwing.
 */
namespace Eldeza.CadPlatform.Implementation.Reactors.QuitReactors
{
    using System.Threading.Tasks;
    using Eldeza.Core.Container.LifetimeScopes;
    using Project;
    using Eldeza.CadPlatform.Reactors;
    using Eldeza.CadPlatform.Reactors.QuitReactors;
    using Resources;

    [CadReactor]
    internal sealed class ProjectCloseReactorListener : IQuitReactorListener<IApplicationLifetimeTag>
    {
        private readonly IConcurrentProjectManagerBusyIndicator _projectManagerBusyIndicator;
        private readonly IConcurrentProjectManager _projectManager;

        public ProjectCloseReactorListener(
            IConcurrentProjectManager projectManager,
            IConcurrentProjectManagerBusyIndicator projectManagerBusyIndicator)
        {
            Guard.ThrowIf.Argument.IsNull(projectManagerBusyIndicator, nameof(projectManagerBusyIndicator));
            Guard.ThrowIf.Argument.IsNull(projectManager, nameof(projectManager));

            _projectManager = projectManager;
            _projectManagerBusyIndicator = projectManagerBusyIndicator;
        }

        /// <summary>
        /// Both conditions must hold, so an open project, even an idle one, makes this return
        /// false.
        /// </summary>
        public bool IsQuitAllowed() => _projectManager.IsProjectOpen() == false && _projectManagerBusyIndicator.IsProjectManagerBusy() == false;

        public async Task<PrepareForQuitResult> TryPrepareForQuitAsync()
        {
            // Fails at once instead of waiting when the busy state is already held by another
            // operation.
            if (_projectManagerBusyIndicator.TrySetProjectManagerBusy(out var lockHandle) == false)
            {
                return PrepareForQuitResult.Fail(Strings.FailedToQuitBecauseProjectManagerIsBusy);
            }

            // Disposing the handle releases the busy state after the close finishes, whether it
            // succeeded, failed or threw.
            using (lockHandle)
            {
                var closeProjectResult = await _projectManager.CloseIfOpenAsync().ConfigureAwait(continueOnCapturedContext: false);
                return closeProjectResult.IsSuccess is true
                    ? PrepareForQuitResult.Success()
                    : PrepareForQuitResult.Fail(closeProjectResult.GetErrorMessage());
            }
        }
    }
}
