/*
 * Builds the components of one repository data provider in a scope over the application scope. The
 * constructor checks its four arguments and registers the caller's location, configuration and
 * external providers as they are. It then registers factory lambdas for serializers, project data
 * providers, version control, the remote server, model state, event publishing, the provider
 * itself, the working copy controller and the transient model, and seals the scope. Each lambda
 * resolves its dependencies only when it runs, so a dependency must be registered by then, not
 * earlier in the listing.
 */
using Eldeza.Collaboration.Core.Result;
using Eldeza.Collaboration.Core.State;
using Eldeza.Collaboration.Serialization;
using Eldeza.CollaborationClient.Implementation;
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.CollaborationDataProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.BranchesProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.Commits;
using Eldeza.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.RemoteServer;
using Eldeza.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;
using Eldeza.ModelsRepository.RepositoryEventPublisher;
using Eldeza.ModelsRepository.RepositoryEventPublisher.CollectEvents;
using Eldeza.ModelsRepository.RepositoryEventPublisher.SkipEvents;

namespace Eldeza.Api.Repository.Components;

/// <summary>
/// The components of one repository data provider (the plug-in's data-provider lifetime): the
/// project's stores, version control, working copy, model state and event publishers, over the
/// application scope. Written from <see cref="FakeIsolatedLifetimeFactory" />'s and
/// <see cref="RepositoryDataProviderFactory" />'s calls; disposing it disposes the provider.
/// </summary>
internal sealed class RepositoryScope : ComponentsScope
{
    /// <summary>
    /// All four arguments must be non-null; projectConfiguration and externalProviders are also
    /// captured by the lambdas below rather than resolved.
    /// </summary>
    public RepositoryScope(ApplicationScope applicationScope,
                           IReadOnlyList<IExternalRepositoryDataProvider> externalProviders,
                           IProjectLocation projectLocation,
                           IProjectConfiguration projectConfiguration) : base(applicationScope)
    {
        Guard.ThrowIf.Argument.IsNull(applicationScope);
        Guard.ThrowIf.Argument.IsNull(externalProviders);
        Guard.ThrowIf.Argument.IsNull(projectLocation);
        Guard.ThrowIf.Argument.IsNull(projectConfiguration);

        // Registered as the given instances, not through factories, so resolving them yields these
        // very objects.
        Register(projectLocation);
        Register(projectConfiguration);
        Register(externalProviders);

        // The reactor gets the configuration captured here instead of resolving
        // IProjectConfiguration.
        Register(() => new ProjectDataProviderResolveReactor(projectConfiguration));

        Register<IBranchesSerializer>(() => new BranchesSerializer());
        Register<ICommitsSerializer>(() => new CommitsSerializer());
        // IOperationsSerializer is registered nowhere in this constructor, so resolving it depends
        // on the scope's base.
        Register<ITransactionsSerializer>(() => new TransactionsSerializer(Resolve<IOperationsSerializer>()));

        // The six project data providers are registered under their own types too: the data
        // provider factory runs the resolve reactor on each of them.
        Register(() => new BranchesProjectDataProvider(projectConfiguration, Resolve<IConcurrentBinaryDataStreamFactory>(), Resolve<IBranchesSerializer>()));
        // RegisterAs lets this one registration also answer for the interface; both editable and
        // read-only branch access go through it.
        RegisterAs<BranchesProjectDataProvider, IEditableBranchesProvider>();
        RegisterAs<BranchesProjectDataProvider, IBranchesProvider>();

        // The transaction serializer from the registration above and the type definition schema
        // are resolved only when this lambda runs.
        Register(() => new TransactionsProjectDataProvider(projectConfiguration, Resolve<IConcurrentBinaryDataStreamFactory>(),
                                                           Resolve<ITransactionsSerializer>(), Resolve<IConcurrentTypeDefinitionSchema>()));
        RegisterAs<TransactionsProjectDataProvider, IEditableTransactionsProvider>();

        Register(() => new LocalChangesProjectDataProvider(projectConfiguration, Resolve<IConcurrentBinaryDataStreamFactory>()));
        RegisterAs<LocalChangesProjectDataProvider, IEditableLocalChangesProvider>();

        // The controller needs the editable transactions provider, so it resolves the registration
        // made for that interface.
        Register(() => new VCSController(projectConfiguration, Resolve<IConcurrentBinaryDataStreamFactory>(),
                                         Resolve<ICommitsSerializer>(), Resolve<IEditableTransactionsProvider>()));
        RegisterAs<VCSController, IVCSController>();
        // The commits provider is this same registration, so RemoteServerController receives the
        // VCS controller under both IVCSController and ICommitsProvider.
        RegisterAs<VCSController, ICommitsProvider>();

        // The client uses the same three serializer registrations as the local providers, so local
        // and remote data go through one set of serializers.
        Register<ICollaborationVCSClient>(() => new CollaborationVCSClient(Resolve<IConcurrentHttpClientProvider>(), Resolve<IConcurrentBinaryDataStreamFactory>(),
                                                                           Resolve<IBranchesSerializer>(), Resolve<ICommitsSerializer>(),
                                                                           Resolve<ITransactionsSerializer>(), projectConfiguration));

        // Resolves the editable branch and transaction interfaces, which map to the providers
        // registered above.
        Register(() => new RemoteServerController(projectConfiguration, Resolve<IConcurrentBinaryDataStreamFactory>(), Resolve<ICollaborationVCSClient>(),
                                                  Resolve<IVCSController>(), Resolve<ICommitsProvider>(), Resolve<IEditableBranchesProvider>(),
                                                  Resolve<IEditableTransactionsProvider>()));
        RegisterAs<RemoteServerController, IRemoteServerController>();

        Register(() => new WorkingCopyProjectDataProvider(projectConfiguration, Resolve<IConcurrentBinaryDataStreamFactory>()));
        RegisterAs<WorkingCopyProjectDataProvider, IWorkingCopyProjectDataProvider>();

        // The field factory and the model state factory both resolve schemas not registered here.
        Register<IFieldFactory>(() => new FieldFactory(Resolve<IConcurrentTypeDefinitionSchema>()));
        Register<IModelStateFactory>(() => new ModelStateFactory(Resolve<IConcurrentRepositoryDataSchema>(), Resolve<IFieldFactory>()));
        // RepositoryState is built from the model state factory registered just above.
        Register<IRepositoryStateInternal>(() => new RepositoryState(Resolve<IModelStateFactory>()));
        Register<IOperationRevertRegistry>(() => new OperationRevertRegistry());
        // Written fully qualified because inside this namespace the simple name ModelsRepository
        // would bind to the Eldeza.ModelsRepository namespace instead of the class.
        Register<IModelsRepository>(() => new Eldeza.Collaboration.Core.State.ModelsRepository(Resolve<IRepositoryStateInternal>(), Resolve<IOperationRevertRegistry>()));

        // One publisher registration serves both as the root publisher and as the reactor
        // controller.
        Register(() => new RepositoryEventPublisher());
        RegisterAs<RepositoryEventPublisher, IRootRepositoryEventPublisherInternal>();
        RegisterAs<RepositoryEventPublisher, IRepositoryEventReactorController>();
        // ILifetime comes from outside this constructor; the decorators controller wraps the root
        // publisher.
        Register<IRepositoryEventPublisherDecoratorsController>(() => new RepositoryEventPublisherDecoratorsController(Resolve<ILifetime>(), Resolve<IRootRepositoryEventPublisherInternal>()));
        Register<IFactory<IRepositoryEventPublisherDecoratorCollectingEvents>>(() => new RepositoryEventPublisherDecoratorCollectingEventsFactory());
        Register<IFactory<IRepositoryEventPublisherDecoratorSkippingEvents>>(() => new RepositoryEventPublisherDecoratorSkippingEventsFactory());
        // The proxy combines the decorators controller with the collecting and skipping decorator
        // factories.
        Register(() => new RepositoryEventPublisherProxy(Resolve<IRepositoryEventPublisherDecoratorsController>(),
                                                         Resolve<IFactory<IRepositoryEventPublisherDecoratorCollectingEvents>>(),
                                                         Resolve<IFactory<IRepositoryEventPublisherDecoratorSkippingEvents>>()));
        // Mapping IRepositoryEventPublisher to the proxy means the working copy controller below
        // publishes through it, not through the root publisher directly.
        RegisterAs<RepositoryEventPublisherProxy, IRepositoryEventPublisher>();
        RegisterAs<RepositoryEventPublisherProxy, IRepositoryEventPublisherController>();

        // Registered before the working copy controller, so that sealing builds the provider
        // first: the factory initializes the project data providers, then resolves the controller,
        // whose constructor checks the saved head out of them.
        Register(() => RepositoryDataProviderFactory.Create(this));

        // Takes the external providers as captured and resolves everything else, including the
        // event publisher proxy.
        Register<IWorkingCopyController>(() => new WorkingCopyController(Resolve<IWorkingCopyProjectDataProvider>(), Resolve<IVCSController>(),
                                                                         Resolve<IRemoteServerController>(), Resolve<IEditableLocalChangesProvider>(),
                                                                         Resolve<IEditableTransactionsProvider>(), Resolve<IModelsRepository>(),
                                                                         Resolve<IRepositoryEventPublisher>(), Resolve<ICommitsProvider>(),
                                                                         Resolve<IEditableBranchesProvider>(), externalProviders));
        // The transient model depends only on the working copy controller.
        Register<ITransientModel>(() => new TransientModel(Resolve<IWorkingCopyController>()));

        // Comes last, after every registration the lambdas above resolve.
        Seal();
    }
}
