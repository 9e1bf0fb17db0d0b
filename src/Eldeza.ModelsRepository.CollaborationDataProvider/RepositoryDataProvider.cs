/*
 * Builds the provider from its injected services: the working copy controller, the schemas, the
 * event reactor and publisher controllers, the commit and branch providers, the transient model
 * and the GUID creator. One instance exists per data provider lifetime scope. Read access and
 * write access are this same object returned under different interfaces, each refused once the
 * provider is disposed. The reader-writer lock is created and owned here and is disposed with the
 * provider. The working copy is taken from the controller on each use. The corrupted flag is set
 * by the write side when a transaction step throws, and is only read here.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.CollaborationDataProvider.BranchesProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.Commits;
using Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;
using Eldeza.ModelsRepository.RepositoryEventPublisher;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.CollaborationDataProvider
{
    /// <summary>
    /// The project's data provider: the model of the working copy, read and written under its lock, with the working
    /// copy's undo, redo and version control. A transaction that fails to commit or roll back leaves it corrupted.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
    internal sealed partial class RepositoryDataProvider : Disposable, IRepositoryDataProvider, IWorkingCopyControllerSource,
        IDataProviderReadAccess, IDataProviderWriteAccess
    {
        private readonly IProjectConfiguration _projectConfiguration;
        private readonly IRepositoryEventPublisher _eventPublisher;
        private readonly ICommitsProvider _commitsProvider;
        private readonly IBranchesProvider _branchesProvider;
        private readonly IConcurrentGuidCreator _guidCreator;
        /// <summary>
        /// Owned by this provider: created here, handed to callers through RwLock and disposed in
        /// FreeManagedResources.
        /// </summary>
        private readonly RepositoryReaderWriterLock _rwLock = new();
        /// <summary>
        /// Set by RunOrCorrupt when commit, rollback, undo or redo throws, and never cleared once
        /// set.
        /// </summary>
        private bool _isCorrupted;

        public RepositoryDataProvider(
            IProjectConfiguration projectConfiguration,
            IWorkingCopyController workingCopyController,
            IConcurrentTypeDefinitionSchema typeDefinitionSchema,
            IConcurrentRepositoryDataSchema dataSchema,
            IRepositoryEventPublisher eventPublisher,
            ICommitsProvider commitsProvider,
            IBranchesProvider branchesProvider,
            IRepositoryEventReactorController eventReactorController,
            IRepositoryEventPublisherController eventPublisherController,
            ITransientModel transientModel,
            IConcurrentGuidCreator guidCreator)
        {
            // Every dependency is checked before any is stored, so a null argument stops
            // construction before any field is assigned.
            Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));
            Guard.ThrowIf.Argument.IsNull(workingCopyController, nameof(workingCopyController));
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(commitsProvider, nameof(commitsProvider));
            Guard.ThrowIf.Argument.IsNull(branchesProvider, nameof(branchesProvider));
            Guard.ThrowIf.Argument.IsNull(eventReactorController, nameof(eventReactorController));
            Guard.ThrowIf.Argument.IsNull(eventPublisherController, nameof(eventPublisherController));
            Guard.ThrowIf.Argument.IsNull(transientModel, nameof(transientModel));
            Guard.ThrowIf.Argument.IsNull(guidCreator, nameof(guidCreator));

            _projectConfiguration = projectConfiguration;
            WorkingCopyController = workingCopyController;
            TypeDefinitionSchema = typeDefinitionSchema;
            DataSchema = dataSchema;
            _eventPublisher = eventPublisher;
            _commitsProvider = commitsProvider;
            _branchesProvider = branchesProvider;
            EventReactorController = eventReactorController;
            EventPublisherController = eventPublisherController;
            TransientModel = transientModel;
            _guidCreator = guidCreator;
        }

        public IWorkingCopyController WorkingCopyController { get; }

        public IConcurrentTypeDefinitionSchema TypeDefinitionSchema { get; }

        public IConcurrentRepositoryDataSchema DataSchema { get; }

        public IProjectLocation ProjectLocation => _projectConfiguration.ProjectLocation;

        public IRepositoryReaderWriterLock RwLock => _rwLock;

        public IRepositoryEventReactorController EventReactorController { get; }

        public IRepositoryEventPublisherController EventPublisherController { get; }

        public ITransientModel TransientModel { get; }

        public bool IsRepositoryCorrupted() => _isCorrupted;

        /// <summary>
        /// Returns the provider itself behind the read interface. The disposal check runs only at
        /// this hand-out, not on each later read.
        /// </summary>
        public IDataProviderReadAccess GetReadAccess()
        {
            ThrowIfDisposed();
            return this;
        }

        /// <summary>
        /// Same object and same disposal check as GetReadAccess, exposed through the write
        /// interface.
        /// </summary>
        public IDataProviderWriteAccess GetWriteAccess()
        {
            ThrowIfDisposed();
            return this;
        }

        /// <summary>
        /// Only the lock is released; none of the injected services is disposed here.
        /// </summary>
        protected override void FreeManagedResources()
        {
            _rwLock.Dispose();
        }

        /// <summary>
        /// Looked up through the controller on each use rather than kept in a field.
        /// </summary>
        private RepositoryWorkingCopy WorkingCopy => WorkingCopyController.RepositoryWorkingCopy;
    }
}
