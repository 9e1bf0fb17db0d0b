/*
 * Keeps two in-memory registries of external repositories, one for read access and one for write
 * access, with each repository stored under a newly created descriptor object. The outer class
 * checks its arguments and forwards each call to the generic storage for that access kind. The
 * generic storage asks its creator for a repository and stores it under a new descriptor. It also
 * registers a dispose action on the supplied lifetime, so the entry is removed when that lifetime
 * ends. A creation failure whose exception chain holds a file-open or incompatible-data error
 * becomes a failed result with a message; any other failure propagates.
 */
using Autofac.Core;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataStream;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Exceptions;
using Eldeza.ModelsRepository.Implementation;
using Prisarix.Common.CodeConventions.Attributes;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using Eldeza.ServerUtils.Resources;

namespace Eldeza.ServerUtils;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentExternalRepositoryStorage : IConcurrentExternalRepositoryStorage
{
	private readonly ConcurrentExternalRepositoryStorage<ExternalReadAccessRepositoryDescriptor, IExternalReadAccessRepository> _readAccessStorage;
	private readonly ConcurrentExternalRepositoryStorage<ExternalWriteAccessRepositoryDescriptor, IExternalWriteAccessRepository> _writeAccessStorage;

	public ConcurrentExternalRepositoryStorage(IConcurrentExternalRepositoryCreator<IExternalReadAccessRepository> readCreator,
		IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository> writeCreator)
	{
		Guard.ThrowIf.Argument.IsNull(readCreator);
		Guard.ThrowIf.Argument.IsNull(writeCreator);

		_readAccessStorage = new(readCreator);
		_writeAccessStorage = new(writeCreator);
	}

	public ExternalRepositoryManipulationResult<ExternalReadAccessRepositoryDescriptor> OpenExistingRepositoryForRead(ILifetime externalRepositoryLifetime, string repositoryPath)
	{
		Guard.ThrowIf.Argument.IsNull(repositoryPath);
		Guard.ThrowIf.Argument.IsNull(externalRepositoryLifetime);

		return _readAccessStorage.AddRepository(externalRepositoryLifetime, repositoryPath);
	}

	public ExternalRepositoryManipulationResult<ExternalWriteAccessRepositoryDescriptor> CreateNewRepositoryForWrite(ILifetime externalRepositoryLifetime, string repositoryPath)
	{
		Guard.ThrowIf.Argument.IsNull(repositoryPath);
		Guard.ThrowIf.Argument.IsNull(externalRepositoryLifetime);

		return _writeAccessStorage.AddRepository(externalRepositoryLifetime, repositoryPath);
	}

	public bool TryGetWriteAccessRepository(ExternalWriteAccessRepositoryDescriptor repositoryDescriptor, [MaybeNullWhen(false)] out IExternalWriteAccessRepository repository)
	{
		Guard.ThrowIf.Argument.IsNull(repositoryDescriptor);

		return _writeAccessStorage.TryGetRepository(repositoryDescriptor, out repository);
	}

	public bool TryGetReadAccessRepository(ExternalReadAccessRepositoryDescriptor repositoryDescriptor, [MaybeNullWhen(false)] out IExternalReadAccessRepository repository)
	{
		Guard.ThrowIf.Argument.IsNull(repositoryDescriptor);

		return _readAccessStorage.TryGetRepository(repositoryDescriptor, out repository);
	}
}

/// <summary>
/// Repositories are keyed by descriptor, not by path: each AddRepository call stores its repository
/// under a descriptor built with the parameterless constructor, even when the same path is added
/// twice.
/// </summary>
internal sealed class ConcurrentExternalRepositoryStorage<TRepositoryDescriptor, TRepository>
	where TRepositoryDescriptor : IExternalRepositoryDescriptor, new()
	where TRepository : IExternalRepository
{
	private readonly IConcurrentExternalRepositoryCreator<TRepository> _creator;
	/// <summary>
	/// Shared by AddRepository, TryGetRepository and the dispose actions registered on lifetimes;
	/// ConcurrentDictionary lets these run at the same time without extra locking.
	/// </summary>
	private readonly ConcurrentDictionary<TRepositoryDescriptor, TRepository> _cache = new();

	public ConcurrentExternalRepositoryStorage(IConcurrentExternalRepositoryCreator<TRepository> creator)
	{
		Guard.ThrowIf.Argument.IsNull(creator);

		_creator = creator;
	}

	public ExternalRepositoryManipulationResult<TRepositoryDescriptor> AddRepository(ILifetime externalRepositoryLifetime, string repositoryPath)
	{
		Guard.ThrowIf.Argument.IsNull(externalRepositoryLifetime);
		Guard.ThrowIf.Argument.IsNull(repositoryPath);

		try
		{
			// Creation runs before anything is cached, so a throwing creator leaves the dictionary
			// unchanged.
			var repository = _creator.Create(externalRepositoryLifetime, repositoryPath);
			var descriptor = new TRepositoryDescriptor();
			_cache[descriptor] = repository;
			// The removal captures this descriptor, so disposing the lifetime removes exactly the
			// entry added here; after that, TryGetRepository returns false for the descriptor.
			externalRepositoryLifetime.AddDisposeAction(() => _cache.TryRemove(descriptor, out _));

			return ExternalRepositoryManipulationResult<TRepositoryDescriptor>.Success(descriptor);
		}
		catch (DependencyResolutionException exception)
		{
			// Only DependencyResolutionException is caught here; when no recognised cause is found
			// in its chain, throw rethrows the original exception with its stack trace intact.
			if (!TryGetErrorDescription(exception, out string errorMessage))
				throw;

			return ExternalRepositoryManipulationResult<TRepositoryDescriptor>.Fail(errorMessage);
		}
	}

	public bool TryGetRepository(TRepositoryDescriptor repositoryDescriptor, [MaybeNullWhen(false)] out TRepository repository)
	{
		Guard.ThrowIf.Argument.IsNull(repositoryDescriptor);

		return _cache.TryGetValue(repositoryDescriptor, out repository);
	}

	/// <summary>
	/// Walks from the outer exception inward and stops at the first match. A
	/// CannotOpenFileException passes its own message through, while an IncompatibleDataException
	/// maps to a fixed resource string. For example, an IncompatibleDataException wrapped two
	/// levels deep still yields the version message.
	/// </summary>
	private static bool TryGetErrorDescription(DependencyResolutionException exception,
		[MaybeNullWhen(false)] out string errorMessage)
	{
		foreach (var innerException in EnumerateInnerExceptions(exception))
		{
			if (innerException is CannotOpenFileException cannotOpenFileException)
			{
				errorMessage = cannotOpenFileException.Message;
				return true;
			}

			if (innerException is IncompatibleDataException)
			{
				errorMessage = Strings.TheProjectVersionIsNotSupportedInThisVersionOfTheProgram;
				return true;
			}
		}

		errorMessage = null;
		return false;
	}

	/// <summary>
	/// Yields the given exception itself first, then each InnerException down the chain; only the
	/// InnerException link is followed, so sibling exceptions held elsewhere are not visited.
	/// </summary>
	private static IEnumerable<Exception> EnumerateInnerExceptions(Exception exception)
	{
		var currentException = exception;
		while (currentException != null)
		{
			yield return currentException;
			currentException = currentException.InnerException;
		}
	}
}
