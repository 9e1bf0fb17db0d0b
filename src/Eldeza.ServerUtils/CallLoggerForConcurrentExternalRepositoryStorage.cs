/*
 * Wraps an IConcurrentExternalRepositoryStorage and logs each of its four calls: the arguments at
 * Debug before the call, the result and elapsed milliseconds at Debug after it, and any exception
 * at Warning before rethrowing it. Every method has the same shape and forwards the caller's
 * arguments to the one wrapped instance, so results and behaviour are those of the wrapped
 * storage. The only state is the wrapped instance and the logger, both fixed at construction.
 */
using Eldeza.Container;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.ServerUtils;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding bodies, so stepping into a
/// call goes on into the wrapped storage.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentExternalRepositoryStorage : IConcurrentExternalRepositoryStorage
{
	/// <summary>
	/// The wrapped storage that does the real work; every public method delegates to it.
	/// </summary>
	private readonly IConcurrentExternalRepositoryStorage _item0;
	private readonly ILogger _logger;

	/// <summary>
	/// Both arguments are checked for null before assignment, so later calls need no null checks.
	/// </summary>
	internal CallLoggerForConcurrentExternalRepositoryStorage(IConcurrentExternalRepositoryStorage value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(logger);
		_logger = logger;
		_item0 = value;
	}

	public ExternalRepositoryManipulationResult<ExternalReadAccessRepositoryDescriptor> OpenExistingRepositoryForRead(ILifetime externalRepositoryLifetime, string repositoryPath)
	{
		// The logged name is a fixed string, so every entry for this call carries the same name
		// whatever instance is wrapped.
		const string methodName = "Eldeza.ServerUtils.ConcurrentExternalRepositoryStorage.OpenExistingRepositoryForRead";

		var argumentsBuilder = new StringBuilder();
		// Interpolation renders each argument with its ToString, and a null argument shows as an
		// empty value. The string is built even when Debug output is off.
		argumentsBuilder.Append($"Eldeza.Container.ILifetime externalRepositoryLifetime = {externalRepositoryLifetime} ");
		argumentsBuilder.Append($"string repositoryPath = {repositoryPath} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

		// The stopwatch times only the wrapped call. It is stopped on the success path only, so a
		// throwing call logs no elapsed time.
		var stopWatch = Stopwatch.StartNew();
		try
		{
			var result = ((IConcurrentExternalRepositoryStorage) _item0).OpenExistingRepositoryForRead(externalRepositoryLifetime , repositoryPath);

			stopWatch.Stop();

			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);

			return result;
		}
		catch (Exception e)
		{
			// The bare throw rethrows the same exception with its original stack trace, so callers
			// see exactly what the wrapped storage threw.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}

	public ExternalRepositoryManipulationResult<ExternalWriteAccessRepositoryDescriptor> CreateNewRepositoryForWrite(ILifetime externalRepositoryLifetime, string repositoryPath)
	{
		const string methodName = "Eldeza.ServerUtils.ConcurrentExternalRepositoryStorage.CreateNewRepositoryForWrite";

		var argumentsBuilder = new StringBuilder();
		argumentsBuilder.Append($"Eldeza.Container.ILifetime externalRepositoryLifetime = {externalRepositoryLifetime} ");
		argumentsBuilder.Append($"string repositoryPath = {repositoryPath} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

		var stopWatch = Stopwatch.StartNew();
		try
		{
			var result = ((IConcurrentExternalRepositoryStorage) _item0).CreateNewRepositoryForWrite(externalRepositoryLifetime , repositoryPath);

			stopWatch.Stop();

			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);

			return result;
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}

	public bool TryGetReadAccessRepository(ExternalReadAccessRepositoryDescriptor repositoryDescriptor, [MaybeNullWhen(false)] out IExternalReadAccessRepository repository)
	{
		const string methodName = "Eldeza.ServerUtils.ConcurrentExternalRepositoryStorage.TryGetReadAccessRepository";

		var argumentsBuilder = new StringBuilder();
		argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ExternalReadAccessRepositoryDescriptor repositoryDescriptor = {repositoryDescriptor} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

		var stopWatch = Stopwatch.StartNew();
		try
		{
			var result = _item0.TryGetReadAccessRepository(repositoryDescriptor, out repository);

			stopWatch.Stop();

			// Only the boolean is logged here; the repository returned through the out parameter
			// goes to the caller without being written to the log.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);

			return result;
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}

	public bool TryGetWriteAccessRepository(ExternalWriteAccessRepositoryDescriptor repositoryDescriptor, [MaybeNullWhen(false)] out IExternalWriteAccessRepository repository)
	{
		const string methodName = "Eldeza.ServerUtils.ConcurrentExternalRepositoryStorage.TryGetWriteAccessRepository";

		var argumentsBuilder = new StringBuilder();
		argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ExternalWriteAccessRepositoryDescriptor repositoryDescriptor = {repositoryDescriptor} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

		var stopWatch = Stopwatch.StartNew();
		try
		{
			var result = _item0.TryGetWriteAccessRepository(repositoryDescriptor, out repository);

			stopWatch.Stop();

			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);

			return result;
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}

}
