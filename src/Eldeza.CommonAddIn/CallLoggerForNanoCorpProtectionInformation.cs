using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.Licensing;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.CommonAddIn;

/// <summary>
/// Implements a call logger for <see cref="INanoCorpProtectionInformation"/> interface.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForNanoCorpProtectionInformation : INanoCorpProtectionInformation
{
	#region Constructors and destructor

	/// <summary>
	/// Initializes a new instance of <see cref="CallLoggerForNanoCorpProtectionInformation"/>.
	/// </summary>
	/// <param name="value">
	/// The implementation of <see cref="INanoCorpProtectionInformation"/> interface that this
	/// instance is decorating.
	/// </param>
	/// <param name="logger">The logger to log the messages.</param>
	internal CallLoggerForNanoCorpProtectionInformation(INanoCorpProtectionInformation value, ILogger logger)
	{
		// Both checks run before any field is set, so a null argument throws before construction
		// completes.
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(logger);
		_logger = logger;
		_value = value;
	}

	#endregion Constructors and destructor

	#region INanoCorpProtectionInformation implementation

	/// <summary>
	/// Gets the feature name
	/// </summary>
	public String FeatureName
	{
		get
		{
			// The logged name is that of the decorated class, not this wrapper, so log entries
			// read as calls on the real implementation.
			const String methodName = "Eldeza.CommonAddIn.NanoCorpProtectionInformation.get_FeatureName";
			// A getter takes no arguments, so this stays empty and the entry logs an empty
			// argument list.
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			try
			{
				// The stopwatch times only the inner call; the debug logging around it is excluded
				// from the elapsed time.
				var stopwatch = Stopwatch.StartNew();
				var returnValue = _value.FeatureName;
				stopwatch.Stop();
				// Elapsed time is whole milliseconds, so a fast lookup is logged as 0 ms.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception exception)
			{
				// A failing call logs no elapsed time; the exception is logged as a structured
				// object.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				// A bare rethrow keeps the original stack trace, so callers see the inner
				// exception unchanged.
				throw;
			}
		}
	}

	/// <summary>
	/// Gets the version name
	/// </summary>
	public String VersionName
	{
		get
		{
			// The logged name is that of the decorated class, so entries match the real
			// implementation.
			const String methodName = "Eldeza.CommonAddIn.NanoCorpProtectionInformation.get_VersionName";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			try
			{
				// Only the inner call is timed; a failure skips the timing entry and goes straight
				// to the warning.
				var stopwatch = Stopwatch.StartNew();
				var returnValue = _value.VersionName;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	#endregion INanoCorpProtectionInformation implementation

	#region Data members

	private readonly ILogger _logger;
	private readonly INanoCorpProtectionInformation _value;

	#endregion Data members
}
