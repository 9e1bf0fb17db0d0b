/*
 * Wraps another IConcurrentConfigurationDataProvider and logs every GetData call around the inner
 * call. Before the call it writes the arguments at debug level, and after it writes the result and
 * the elapsed milliseconds. If the inner call throws, it logs a warning with the exception and
 * rethrows it. Both overloads follow the same steps and log under the same MethodName, so their
 * log lines differ only in the argument text.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Configuration;

/// <summary>
/// The debugger steps over this wrapper, so stepping into GetData lands in the wrapped provider.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentConfigurationDataProvider : IConcurrentConfigurationDataProvider
{
	/// <summary>
	/// Both overloads log under this single name, which names the wrapped implementation's method
	/// rather than this class's.
	/// </summary>
	private const string MethodName =
		"Eldeza.Collaboration.Merge.Data.Providers.Configuration.ConcurrentConfigurationDataProvider.GetData";

	private readonly IConcurrentConfigurationDataProvider __item0;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentConfigurationDataProvider(
		IConcurrentConfigurationDataProvider __value,
		ILogger logger)
	{
		// Both dependencies are rejected here when null, so the GetData methods use them without
		// checks.
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		__item0 = __value;
	}

	public IConfigurationData GetData(RepositoryObjectId configurationId, IDataProviderReadAccess readAccess)
	{
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.RepositoryObjectId configurationId = {configurationId} ");
		arguments.Append($"Eldeza.ModelsRepository.DataProviderAccess.IDataProviderReadAccess readAccess = {readAccess} ");
		// The argument line is written before the inner call, so it appears even when that call
		// throws.
		_logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

		// The timing covers only the inner call and leaves out the argument logging above.
		var stopwatch = Stopwatch.StartNew();
		try
		{
			var result = __item0.GetData(configurationId, readAccess);
			// The stopwatch is stopped before logging, so the time spent writing the log is not
			// counted.
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
				MethodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
			// A bare throw keeps the original stack trace, and no elapsed time is logged on this
			// path.
			throw;
		}
	}

	public IConfigurationData GetData(ModelId configurationId, IDataProviderReadAccess readAccess)
	{
		var arguments = new StringBuilder();
		// The ModelId as passed in is logged here, not the root object id the inner provider may
		// resolve it to.
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId configurationId = {configurationId} ");
		arguments.Append($"Eldeza.ModelsRepository.DataProviderAccess.IDataProviderReadAccess readAccess = {readAccess} ");
		_logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

		var stopwatch = Stopwatch.StartNew();
		try
		{
			var result = __item0.GetData(configurationId, readAccess);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
				MethodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
			throw;
		}
	}
}
