/*
 * Keeps at most one project lifetime open as a nested child of the injected lifetime. Begin and
 * end both run under one async lock, so they cannot interleave. Begin registers the project
 * configuration and its location for the project tag, then creates the nested lifetime. End
 * disposes that lifetime and clears the field, so a new begin becomes possible. When creation
 * fails, known file and data errors anywhere in the exception chain are rethrown as
 * InvalidProjectException.
 */
using Eldeza.AsyncEx;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.Implementation.Resources;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider.Exceptions;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Core.Container.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentProjectLifeTimeManager
    : IConcurrentProjectLifeTimeManager
{
    private readonly IAsyncLifetime _lifetime;
    /// <summary>
    /// Null while no project is open. It is assigned only after creation succeeds, so a failed
    /// begin leaves it null and begin can be called again.
    /// </summary>
    private IAsyncNestedLifetime? _projectLifetime;
    private readonly AsyncLock _syncRoot = new();

    public ConcurrentProjectLifeTimeManager(IAsyncLifetime lifetime)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);

        _lifetime = lifetime;
    }

    public async Task BeginLifeTimeAsync(IProjectConfiguration projectConfiguration)
    {
        Guard.ThrowIf.Argument.IsNull(projectConfiguration);

        // Awaited while the creation below is awaited inside it; the async lock allows
        // the continuation to release it from another thread.
        using (await _syncRoot.LockAsync()
                   .ConfigureAwait(false))
        {
            // Calling begin twice without an end throws; because of the lock, this check and the
            // assignment below act as one step.
            if (_projectLifetime != null)
            {
                throw new Exception("ProjectLifeTime already started!");
            }

            // Two instance registrations for the project tag: the configuration object itself and
            // its ProjectLocation.
            var registrations = ConstantList.Create<IRegistration>(
                new InstanceRegistration<IProjectLifetimeTag>(projectConfiguration),
                new InstanceRegistration<IProjectLifetimeTag>(projectConfiguration.ProjectLocation));
            try
            {
                var projectLifetime = await _lifetime.CreateAsyncLifetime<IProjectLifetimeTag>(registrations)
                    .ConfigureAwait(false);
                _projectLifetime = projectLifetime;
            }
            catch (LifetimeCreationException exception)
            {
                // Throws InvalidProjectException if the chain holds a recognised inner error;
                // otherwise execution falls through and the original exception is rethrown.
                RethrowWrappedFileOpenExceptionIfPresent(exception);
                throw;
            }
        }
    }

    public async Task EndLifeTimeAsync()
    {
        using (await _syncRoot.LockAsync()
                   .ConfigureAwait(false))
        {
            if (_projectLifetime == null)
            {
                throw new Exception("ProjectLifeTime already stopped!");
            }

            // Disposal runs while the lock is held, so a concurrent begin waits for it. If
            // disposal throws, the field stays set.
            await _projectLifetime.DisposeAsync()
                .ConfigureAwait(false);
            _projectLifetime = null;
        }
    }

    /// <summary>
    /// The chain is walked from the outermost exception inward, so the first match wins. For
    /// example, a LifetimeCreationException wrapping a CannotDeserializeException becomes
    /// InvalidProjectException with the incorrect-repository message. The method returns normally
    /// when nothing matches.
    /// </summary>
    private static void RethrowWrappedFileOpenExceptionIfPresent(Exception exception)
    {
        foreach (var innerException in GetInnerExceptions(exception))
        {
            switch (innerException)
            {
                case CannotOpenFileException e:
                    throw new InvalidProjectException(e.Message, e);

                case IncompatibleDataException e:
                    throw new InvalidProjectException(Strings.TheProjectVersionIsNotSupportedInThisVersionOfTheProgram, e);

                case CannotDeserializeException e:
                    throw new InvalidProjectException(Strings.IncorrectRepositoryFile, e);
            }
        }
    }

    /// <summary>
    /// Yields the exception itself, then each InnerException in turn; for an AggregateException
    /// only the first inner exception is followed.
    /// </summary>
    private static IEnumerable<Exception> GetInnerExceptions(Exception exception)
    {
        var exceptionWalker = exception;
        while (exceptionWalker != null)
        {
            yield return exceptionWalker;
            exceptionWalker = exceptionWalker.InnerException;
        }
    }
}
