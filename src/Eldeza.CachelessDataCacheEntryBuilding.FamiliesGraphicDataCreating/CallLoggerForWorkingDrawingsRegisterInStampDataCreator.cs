/*
 * Passes Create and FamilyInterfaceType through to an inner IDrawableFamilyDataCreator and
 * surrounds each call with logging. Before the call it writes a Debug entry naming the method and
 * its arguments. After it, it writes a Debug entry with the returned value and elapsed
 * milliseconds, or a Warning with the exception, which is then rethrown. The inner creator and
 * logger are given once to the constructor and used by both members.
 */
using Prisarix.Common.Logging;

namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;

using System;
using ModelsRepository.BasicData;
using ModelsRepository.Connection;
using ModelsRepository.DataCache;

#region <generated>
#pragma warning disable

using Prisarix.Common.Guard;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForWorkingDrawingsRegisterInStampDataCreator : IDrawableFamilyDataCreator
{
	private readonly IDrawableFamilyDataCreator __item0;
	private readonly ILogger _logger;

	internal CallLoggerForWorkingDrawingsRegisterInStampDataCreator(IDrawableFamilyDataCreator __value, ILogger logger)
	{
		ThrowIf.Argument.IsNull(__value, nameof(__value));
		ThrowIf.Argument.IsNull(logger, nameof(logger));
		
		_logger = logger;
		__item0 = __value;
	}

	public IDataCacheEntry<IDrawableFamilyData> Create(IDrawable family, IRepositoryReadAccess readConnection)
	{
		// The logged method name is WorkingDrawingsRegisterInStampDataCreator.Create rather than
		// this wrapper's name, so searching logs by that name finds these entries.
		const string __methodName = "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.WorkingDrawingsRegisterInStampDataCreator.Create";
		var __arguments = new System.Text.StringBuilder();
		// Each argument is written via its ToString, and a null one appears as empty text after
		// the equals sign.
		__arguments.Append($"Eldeza.ModelsRepository.BasicData.IDrawable {nameof(family)} = {family} ");
		__arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess {nameof(readConnection)} = {readConnection} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __result = this.__item0.Create(family, readConnection);
			__stopWatch.Stop();
			// The Stopwatch is stopped before logging, so the reported time excludes the logging
			// call itself.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
			throw;
		}
	}

	public Type FamilyInterfaceType
	{
		get
		{
			const string __methodName = "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.WorkingDrawingsRegisterInStampDataCreator.get_FamilyInterfaceType";
			var __arguments = new System.Text.StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
			var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var __result = this.__item0.FamilyInterfaceType;
				__stopWatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __exception)
			{
				// Logging happens before the rethrow, so the failure is recorded even if the
				// caller swallows the exception.
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}
	}
}

#pragma warning restore
#endregion </generated>
