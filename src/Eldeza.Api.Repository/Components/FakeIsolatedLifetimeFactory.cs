/*
 * Builds a repository data provider without a real isolated container lifetime. Create picks the
 * external data providers, project location and project configuration out of its loose argument
 * array by type, builds a fresh RepositoryScope over the application scope, and resolves the
 * provider from it. The returned wrapper keeps that scope, and disposing the wrapper disposes the
 * scope.
 */
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.Api.Repository.Components;

internal sealed class FakeIsolatedLifetimeFactory : IIsolatedLifetimeFactory<IDataProviderLifetimeTag, IRepositoryDataProvider>
{
    private readonly ApplicationScope _applicationScope;

    public FakeIsolatedLifetimeFactory(ApplicationScope applicationScope)
    {
        Guard.ThrowIf.Argument.IsNull(applicationScope);

        _applicationScope = applicationScope;
    }

    /// <inheritdoc />
    public IIsolatedLifetimeWrapper<IRepositoryDataProvider> Create(params object[] objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        // Any number of external providers is accepted, including none; they keep the order of the
        // argument array.
        List<IExternalRepositoryDataProvider> providers = objects.OfType<IExternalRepositoryDataProvider>().ToList();
        // First throws if no location was passed, and when several are passed, the earliest one
        // wins.
        IProjectLocation projectLocation = objects.OfType<IProjectLocation>().First();
        IProjectConfiguration projectConfiguration = objects.OfType<IProjectConfiguration>().First();

        RepositoryScope repositoryScope = new(_applicationScope, providers, projectLocation, projectConfiguration);

        return new FakeIsolatedLifetimeWrapper(repositoryScope.Resolve<IRepositoryDataProvider>(), repositoryScope);
    }

    private sealed class FakeIsolatedLifetimeWrapper : IIsolatedLifetimeWrapper<IRepositoryDataProvider>
    {
        private readonly RepositoryScope _repositoryScope;

        public FakeIsolatedLifetimeWrapper(IRepositoryDataProvider value, RepositoryScope repositoryScope)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryScope);

            _repositoryScope = repositoryScope;

            Guard.ThrowIf.Argument.IsNull(value);

            Value = value;
        }

        /// <inheritdoc />
        public void Dispose() => _repositoryScope.Dispose();

        /// <inheritdoc />
        public IRepositoryDataProvider Value { get; }
    }
}
