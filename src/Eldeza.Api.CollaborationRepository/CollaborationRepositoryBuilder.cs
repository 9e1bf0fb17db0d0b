using System.Collections.Generic;
using Eldeza.Api.CollaborationRepository.Collaboration;
using Eldeza.Api.CollaborationRepository.EldezaRepositoryAccess;
using Eldeza.Api.CollaborationRepository.Extensibility;
using Eldeza.Api.CollaborationRepository.Importing;
using Eldeza.Api.CollaborationRepository.Logging;
using Eldeza.Api.Repository;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository;

/// <summary>
/// Creates instances of collaboration repositories.
/// </summary>
[BuilderTemplate(Author = "Alex Sample")]
public sealed class CollaborationRepositoryBuilder
{
	/// <summary>
	/// Processors are kept in insertion order without duplicates; Build hands a constant copy to
	/// each writer, so later additions do not reach repositories already built.
	/// </summary>
	private readonly List<IUncommittedChangesProcessor> _processors = [];
	/// <summary>
	/// Defaults to the empty logger so Build never needs a null check; UseLogger only replaces it
	/// with a non-null instance.
	/// </summary>
	private ICollaborationLogger _logger = EmptyCollaborationLogger.Instance;
	/// <summary>
	/// Null means no custom provider was set; Build then creates a default provider for that
	/// repository only.
	/// </summary>
	private IRepositoryCachePathProvider? _pathProvider;

	/// <summary>
	/// Creates new instance of <see cref="ICollaborationRepository"/>.
	/// </summary>
	public ICollaborationRepository Build()
	{
		Model.Serialization.IDtoConvertersProvider converters = Model.Serialization.DtoConvertersProviderAccessor.Default;

		var concurrentRepositoryFactory = new ApiConcurrentRepositoryFactoryProxy(new ApiConcurrentRepositoryFactory());
		var vcsControllerFactory = new ApiRepositoryVcsControllerFactoryProxy();

		IExchangeModelToEldezaImporter exchangeModelImporter = ExchangeModelToEldezaImporterFactory.Create(converters);
		var repositoryChangesAnalyzer = new UncommittedChangesAnalyzer(_logger);
		// A fresh default provider is created on every Build call rather than stored in the field,
		// so the builder keeps reporting "not customised".
		IRepositoryCachePathProvider pathProvider = _pathProvider ?? new DefaultRepositoryCachePathProvider();
		// The same workspace instance is shared by the reader and the writer built below.
		var repositoryWorkspace = new CollaborationRepositoryWorkspace(
			concurrentRepositoryFactory,
			vcsControllerFactory,
			pathProvider,
			new RepositoryFileSystem(),
			_logger);
		var reader = new CollaborationRepositoryReader(repositoryWorkspace, converters, _logger);
		var writer = new CollaborationRepositoryWriter(
			repositoryWorkspace,
			exchangeModelImporter,
			repositoryChangesAnalyzer,
			_processors.ToConstantList(),
			_logger);

		return new Collaboration.CollaborationRepository(reader, writer);
	}

	/// <summary>
	/// Adds new post-processing of changes, uncommitted to the repository.
	/// </summary>
	/// <param name="processor">An object, describing the processing logic of uncommitted changes.</param>
	/// <remarks>
	/// All processors are executed after transfer of changes from a model and before their commit.
	/// The order of their execution is not defined and should not be relied.
	/// </remarks>
	public CollaborationRepositoryBuilder AddUncommittedChangesProcessor(IUncommittedChangesProcessor processor)
	{
		Guard.ThrowIf.Argument.IsNull(processor);

		// Contains uses the processor's equality, so adding the same instance twice runs it once.
		if (!_processors.Contains(processor))
		{
			_processors.Add(processor);
		}

		return this;
	}

	/// <summary>
	/// Specifies custom implementation of logging in created collaboration repositories.
	/// </summary>
	/// <param name="logger">The custom logger.</param>
	public CollaborationRepositoryBuilder UseLogger(ICollaborationLogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		return this;
	}

	/// <summary>
	/// Specifies custom path provider for repository cache.
	/// </summary>
	/// <param name="pathProvider">Path provider implementation.</param>
	public CollaborationRepositoryBuilder UseRepositoryCachePathProvider(IRepositoryCachePathProvider pathProvider)
	{
		Guard.ThrowIf.Argument.IsNull(pathProvider);

		_pathProvider = pathProvider;
		return this;
	}
}
