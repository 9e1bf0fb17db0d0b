/*
 * Assembles a repository data provider from a populated RepositoryScope outside the container's
 * usual resolution path. It first resolves six subproviders and passes each to the project data
 * provider resolve reactor, together with the scope's lifetime and a placeholder component
 * context. Only after those six calls does it resolve the provider's eleven dependencies from the
 * same scope and construct the provider from them.
 */
using Eldeza.Container;
using Eldeza.Collaboration.VCS.Utils.Commits;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;
using Eldeza.ModelsRepository.CollaborationDataProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.RemoteServer;
using Eldeza.ModelsRepository.CollaborationDataProvider.Commits;
using Eldeza.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.BranchesProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy;
using Eldeza.ModelsRepository.RepositoryEventPublisher;

namespace Eldeza.Api.Repository.Components;

internal static class RepositoryDataProviderFactory
{
    public static IRepositoryDataProvider Create(RepositoryScope repositoryScope)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryScope);

        // The idea is to create dummy instances of the subproviders to be able call their initialize methods indirectly
        // and keep all initialization specifics where it belongs

#pragma warning disable EV20008
        ProjectDataProviderResolveReactor projectDataProviderResolveReactor = repositoryScope.Resolve<ProjectDataProviderResolveReactor>();
        // Each call gets a new placeholder context and resolves the lifetime from the scope again;
        // the six subproviders are handled one at a time in the order written here.
        projectDataProviderResolveReactor.OnResolving(new FakeComponentContext(), repositoryScope.Resolve<ILifetime>(), repositoryScope.Resolve<BranchesProjectDataProvider>());
        projectDataProviderResolveReactor.OnResolving(new FakeComponentContext(), repositoryScope.Resolve<ILifetime>(), repositoryScope.Resolve<VCSController>());
        projectDataProviderResolveReactor.OnResolving(new FakeComponentContext(), repositoryScope.Resolve<ILifetime>(), repositoryScope.Resolve<LocalChangesProjectDataProvider>());
        projectDataProviderResolveReactor.OnResolving(new FakeComponentContext(), repositoryScope.Resolve<ILifetime>(), repositoryScope.Resolve<RemoteServerController>());
        projectDataProviderResolveReactor.OnResolving(new FakeComponentContext(), repositoryScope.Resolve<ILifetime>(), repositoryScope.Resolve<TransactionsProjectDataProvider>());
        projectDataProviderResolveReactor.OnResolving(new FakeComponentContext(), repositoryScope.Resolve<ILifetime>(), repositoryScope.Resolve<WorkingCopyProjectDataProvider>());
#pragma warning restore EV20008

        // Construction comes after all six reactor calls, so each subprovider has already gone
        // through the reactor before the provider's dependencies are resolved.
        return new RepositoryDataProvider(
            repositoryScope.Resolve<IProjectConfiguration>(),
            repositoryScope.Resolve<IWorkingCopyController>(),
            repositoryScope.Resolve<IConcurrentTypeDefinitionSchema>(),
            repositoryScope.Resolve<IConcurrentRepositoryDataSchema>(),
            repositoryScope.Resolve<IRepositoryEventPublisher>(),
            repositoryScope.Resolve<ICommitsProvider>(),
            repositoryScope.Resolve<IBranchesProvider>(),
            repositoryScope.Resolve<IRepositoryEventReactorController>(),
            repositoryScope.Resolve<IRepositoryEventPublisherController>(),
            repositoryScope.Resolve<ITransientModel>(),
            repositoryScope.Resolve<IConcurrentGuidCreator>()
        );
    }
}
