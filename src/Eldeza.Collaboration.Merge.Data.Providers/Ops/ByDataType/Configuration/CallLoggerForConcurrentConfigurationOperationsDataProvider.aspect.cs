/*
 * Wraps a configuration operations data provider so that each call through it is logged. Every
 * member first writes a debug entry with its arguments and then forwards the call to the wrapped
 * object. On success it logs the result and the elapsed milliseconds; on failure it logs a warning
 * with the exception and rethrows it. A single wrapped object serves all four interfaces: the
 * constructor casts it once per interface and keeps each view in its own field, so every call
 * reaches the same instance whichever interface the caller used.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Configuration;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Configuration;

/// <summary>
/// DebuggerStepThrough makes the debugger skip this wrapper's own code when stepping.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentConfigurationOperationsDataProvider : IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewModelOperation, NewModelOperationData>, IConcurrentDataProviderForOperationsOnSpecificDataType, IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetRootObjectInModelOperation, SetRootObjectInModelOperationData>, IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>
{
	/// <summary>
	/// The fields __item0 to __item3 all hold the object passed to the constructor, each typed as
	/// one interface; only __item0 serves HandledDataTypes.
	/// </summary>
	private readonly IConcurrentDataProviderForOperationsOnSpecificDataType __item0;

	private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData> __item1;

	private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewModelOperation, NewModelOperationData> __item2;

	private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetRootObjectInModelOperation, SetRootObjectInModelOperationData> __item3;

	private readonly ILogger _logger;

	/// <summary>
	/// __value must implement all four provider interfaces, because each cast below throws
	/// InvalidCastException for any interface it lacks, and then no wrapper is returned.
	/// </summary>
	internal CallLoggerForConcurrentConfigurationOperationsDataProvider(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		_logger = logger;
		__item0 = (IConcurrentDataProviderForOperationsOnSpecificDataType)__value;
		__item1 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>)__value;
		__item2 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewModelOperation, NewModelOperationData>)__value;
		__item3 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetRootObjectInModelOperation, SetRootObjectInModelOperationData>)__value;
	}

	/// <summary>
	/// Each argument is logged through its ToString output. The logged method name is the same text
	/// for all three GetData overloads, so only the argument text shows which overload ran.
	/// </summary>
	public NewInstanceOperationData GetData(NewInstanceOperation operation, IMergeRepositoryReadAccess readAccess)
	{
		string stackTraceEntry = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Configuration.ConcurrentConfigurationOperationsDataProvider.GetData";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.Collaboration.Core.Operations.NewInstanceOperation operation = {operation} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
		_logger.Debug("{MethodName} is called {Arguments}", stackTraceEntry, stringBuilder.ToString());
		// The stopwatch times only the forwarded call, not the argument formatting or the entry
		// log.
		Stopwatch stopwatch = Stopwatch.StartNew();
		try
		{
			NewInstanceOperationData data = __item1.GetData(operation, readAccess);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", stackTraceEntry, data, stopwatch.ElapsedMilliseconds);
			return data;
		}
		catch (Exception value)
		{
			// Failures are logged at warning level without an elapsed time. The bare throw
			// rethrows the same exception with its original stack trace, so callers see the
			// wrapped provider's failure unchanged.
			_logger.Warning("{MethodName} throws {@Exception}", stackTraceEntry, value);
			throw;
		}
	}

	/// <summary>
	/// Follows the same pattern as the NewInstanceOperation overload and forwards through __item2.
	/// </summary>
	public NewModelOperationData GetData(NewModelOperation operation, IMergeRepositoryReadAccess readAccess)
	{
		string stackTraceEntry = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Configuration.ConcurrentConfigurationOperationsDataProvider.GetData";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.Collaboration.Core.Operations.NewModelOperation operation = {operation} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
		_logger.Debug("{MethodName} is called {Arguments}", stackTraceEntry, stringBuilder.ToString());
		Stopwatch stopwatch = Stopwatch.StartNew();
		try
		{
			NewModelOperationData data = __item2.GetData(operation, readAccess);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", stackTraceEntry, data, stopwatch.ElapsedMilliseconds);
			return data;
		}
		catch (Exception value)
		{
			_logger.Warning("{MethodName} throws {@Exception}", stackTraceEntry, value);
			throw;
		}
	}

	/// <summary>
	/// Follows the same pattern and forwards through __item3.
	/// </summary>
	public SetRootObjectInModelOperationData GetData(SetRootObjectInModelOperation operation, IMergeRepositoryReadAccess readAccess)
	{
		string stackTraceEntry = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Configuration.ConcurrentConfigurationOperationsDataProvider.GetData";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.Collaboration.Core.Operations.SetRootObjectInModelOperation operation = {operation} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
		_logger.Debug("{MethodName} is called {Arguments}", stackTraceEntry, stringBuilder.ToString());
		Stopwatch stopwatch = Stopwatch.StartNew();
		try
		{
			SetRootObjectInModelOperationData data = __item3.GetData(operation, readAccess);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", stackTraceEntry, data, stopwatch.ElapsedMilliseconds);
			return data;
		}
		catch (Exception value)
		{
			_logger.Warning("{MethodName} throws {@Exception}", stackTraceEntry, value);
			throw;
		}
	}

	/// <summary>
	/// The getter is wrapped the same way. It has no arguments, so its entry log carries an empty
	/// argument string. The list is fetched from __item0 on every read and is not cached here.
	/// </summary>
	public IReadOnlyList<DataTypeId> HandledDataTypes
	{
		get
		{
			string stackTraceEntry = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Configuration.ConcurrentConfigurationOperationsDataProvider.get_HandledDataTypes";
			StringBuilder stringBuilder = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", stackTraceEntry, stringBuilder.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				IReadOnlyList<DataTypeId> obj = __item0.HandledDataTypes;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", stackTraceEntry, obj, stopwatch.ElapsedMilliseconds);
				return obj;
			}
			catch (Exception value)
			{
				_logger.Warning("{MethodName} throws {@Exception}", stackTraceEntry, value);
				throw;
			}
		}
	}
}
