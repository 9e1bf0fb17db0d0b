/*
 * Tracks the single open project and runs new, open and close requests through one async lock, so
 * only one lifetime change is in progress at a time. Opening checks the path, closes any different
 * open project, begins the project lifetime and then records the configuration. Closing first asks
 * the closing preparer to clear blocking commands, then clears the configuration and ends the
 * lifetime. Each change is announced through the event publisher as
 * ProjectLifetimeChangedEventArgs, carrying the location on open and null on close. The public
 * methods take the lock, and the private Internal methods rely on it already being held.
 */
using System.ComponentModel;
using Eldeza.AsyncEx;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.EventBroker;
using Eldeza.Project.Resources;
using Eldeza.Utils;
using Prisarix.Common.Logging;
using static System.FormattableString;

namespace Eldeza.Project
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentProjectManager : IConcurrentProjectManager
    {
        /// <summary>
        /// Held for the whole of every New, Open and Close call; OpenProjectInternalAsync and
        /// CloseProjectInternalAsync never take it themselves.
        /// </summary>
        private readonly AsyncLock _syncRoot = new();
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentProjectLifeTimeManager _projectLifeTimeManager;
        private readonly IProjectClosingPreparer _projectClosingPreparer;
        private readonly ILogger _logger;
        /// <summary>
        /// Set only after the lifetime has begun and cleared before it is ended; volatile because
        /// IsProjectOpen reads it without the lock.
        /// </summary>
        private volatile IProjectConfiguration? _projectConfiguration;

        public ConcurrentProjectManager(IConcurrentEventPublisher eventPublisher,
            IConcurrentProjectLifeTimeManager projectLifeTimeManager,
            IProjectClosingPreparer projectClosingPreparer,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher);
            Guard.ThrowIf.Argument.IsNull(projectLifeTimeManager);
            Guard.ThrowIf.Argument.IsNull(projectClosingPreparer);
            Guard.ThrowIf.Argument.IsNull(logger);

            _eventPublisher = eventPublisher;
            _projectLifeTimeManager = projectLifeTimeManager;
            _projectClosingPreparer = projectClosingPreparer;
            _logger = logger;
        }

        /// <summary>
        /// Lock-free read, so the answer can change right after it is returned if another call
        /// holds the lock.
        /// </summary>
        public bool IsProjectOpen()
        {
            return _projectConfiguration != null;
        }

        public async Task<ProjectManipulationResult> NewAsync(IProjectConfiguration projectConfiguration)
        {
            Guard.ThrowIf.Argument.IsNull(projectConfiguration);

            // Network paths are rejected before the lock is taken, so such a request never waits
            // behind other calls.
            if (NetStoragePathValidator.IsNetworkPath(projectConfiguration.ProjectLocation.FullPath))
            {
                return ProjectManipulationResult.Fail(Strings.FileFromNetworkStorageIsNotAvailable);
            }

            using (await _syncRoot.LockAsync().ConfigureAwait(false))
            {
                ProjectManipulationResult status = await OpenProjectInternalAsync(projectConfiguration).ConfigureAwait(false);

                // Success is also returned when the same path is already open, in which case
                // NewProjectCreatedEventArgs is still published although nothing was reopened.
                if (!status.IsSuccess)
                {
                    return status;
                }

                var eventArgs = new NewProjectCreatedEventArgs(projectConfiguration.ProjectLocation);
                _eventPublisher.Publish(typeof(IConcurrentProjectManager), eventArgs);

                return status;
            }
        }

        public async Task<ProjectManipulationResult> OpenAsync(IProjectConfiguration projectConfiguration)
        {
            Guard.ThrowIf.Argument.IsNull(projectConfiguration);

            if (NetStoragePathValidator.IsNetworkPath(projectConfiguration.ProjectLocation.FullPath))
            {
                return ProjectManipulationResult.Fail(Strings.FileFromNetworkStorageIsNotAvailable);
            }

            using (await _syncRoot.LockAsync().ConfigureAwait(false))
            {
                return await OpenProjectInternalAsync(projectConfiguration).ConfigureAwait(false);
            }
        }

        public async Task<ProjectManipulationResult> CloseAsync()
        {
            using (await _syncRoot.LockAsync().ConfigureAwait(false))
            {
                return await CloseProjectInternalAsync(true).ConfigureAwait(false);
            }
        }

        public async Task<ProjectManipulationResult> CloseIfOpenAsync()
        {
            using (await _syncRoot.LockAsync().ConfigureAwait(false))
            {
                return await CloseProjectInternalAsync(false).ConfigureAwait(false);
            }
        }

        [Localizable(false)]
        private async Task<ProjectManipulationResult> OpenProjectInternalAsync(IProjectConfiguration projectConfiguration)
        {
            // The normalized project directory is checked against the limit 105 passed to
            // IsPathTooLong; a failure returns before any open project is touched.
            if (LongPathManager.IsPathTooLong(LongPathManager.NormalizePathWithExtendedPrefixRemoval(projectConfiguration.ProjectLocation.Directory), 105u))
            {
                return ProjectManipulationResult.Fail(CommonFileUtils.Resources.Strings.SelectedFilePathIsTooLong);
            }

            if (_projectConfiguration != null)
            {
                // Comparison is ordinal and case-sensitive: with "C:\P\a.prj" open, a request for
                // "c:\p\a.prj" closes the current project and opens it again.
                if (_projectConfiguration.ProjectLocation.FullPath.Equals(projectConfiguration.ProjectLocation.FullPath, StringComparison.Ordinal))
                {
                    return ProjectManipulationResult.Success();
                }

                // throwOnFault cannot throw here because a project is open. If the close fails,
                // the current project stays open and the preparer's message is replaced by
                // CannotCloseCurrentProject.
                ProjectManipulationResult status = await CloseProjectInternalAsync(true).ConfigureAwait(false);

                if (!status.IsSuccess)
                {
                    return ProjectManipulationResult.Fail(Strings.CannotCloseCurrentProject);
                }
            }

            try
            {
                // Task.Run starts BeginLifeTimeAsync on a thread-pool thread and unwraps its inner
                // task, so the synchronous part of that call does not run on the caller's thread.
                await Task.Run(() => _projectLifeTimeManager.BeginLifeTimeAsync(projectConfiguration)).ConfigureAwait(false);
            }
            catch (InvalidProjectException ex)
            {
                _eventPublisher.Publish(typeof(IConcurrentProjectManager), new ProjectOpenFailedEventArgs(projectConfiguration.ProjectLocation));

                _logger.Error("Error during project opening {@exception}", ex);
                return ProjectManipulationResult.Fail(ex.Message);
            }

            // Recorded only once the lifetime has begun, so IsProjectOpen never reports a project
            // whose lifetime failed to start.
            _projectConfiguration = projectConfiguration;

            var eventArgs = new ProjectLifetimeChangedEventArgs(_projectConfiguration.ProjectLocation);
            _eventPublisher.Publish(typeof(IConcurrentProjectManager), eventArgs);

            return ProjectManipulationResult.Success();
        }

        private async Task<ProjectManipulationResult> CloseProjectInternalAsync(bool throwOnFault)
        {
            // throwOnFault picks the outcome when nothing is open: CloseAsync gets
            // ProjectNotYetOpenException, and CloseIfOpenAsync gets a Fail result.
            if (_projectConfiguration == null)
            {
                if (throwOnFault)
                {
                    throw new ProjectNotYetOpenException();
                }

                return ProjectManipulationResult.Fail(Strings.ProjectNotOpenedYet);
            }

            ProjectManipulationResult status = await _projectClosingPreparer.TryPrepareProjectForClosingAsync().ConfigureAwait(false);

            // When preparation fails, the project stays open and the preparer's own result is
            // returned unchanged.
            if (status.IsSuccess)
            {
                // Cleared before EndLifeTimeAsync, so IsProjectOpen already reports false while
                // the lifetime is ending, and still reports false if ending throws.
                _projectConfiguration = null;
                await _projectLifeTimeManager.EndLifeTimeAsync().ConfigureAwait(false);

                var eventArgs = new ProjectLifetimeChangedEventArgs(null);
                _eventPublisher.Publish(typeof(IConcurrentProjectManager), eventArgs);
            }

            return status;
        }
    }
}
