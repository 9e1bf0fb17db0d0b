/*
 * Decorates an IDrawableFamilyDataCreator with call logging. Each Create call and each
 * FamilyInterfaceType read is passed straight to the wrapped instance and timed with a Stopwatch.
 * Each is logged at Debug on entry and on return, or at Warning if it throws, after which the
 * exception propagates. The wrapper adds no behaviour beyond these log entries.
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
internal sealed class CallLoggerForWorkingDrawingsRegisterDataCreator : IDrawableFamilyDataCreator
{
	/// <summary>
	/// Inner creator that does the real work; both members delegate to it.
	/// </summary>
	private readonly IDrawableFamilyDataCreator __item0;
	private readonly ILogger _logger;

	internal CallLoggerForWorkingDrawingsRegisterDataCreator(IDrawableFamilyDataCreator __value, ILogger logger)
	{
		// A null creator or logger fails construction, so the members never have to check these
		// fields.
		ThrowIf.Argument.IsNull(__value, nameof(__value));
		ThrowIf.Argument.IsNull(logger, nameof(logger));
		
		_logger = logger;
		__item0 = __value;
	}

	public IDataCacheEntry<IDrawableFamilyData> Create(IDrawable family, IRepositoryReadAccess readConnection)
	{
		const string __methodName = "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.WorkingDrawingsRegisterDataCreator.Create";
		var __arguments = new System.Text.StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.BasicData.IDrawable {nameof(family)} = {family} ");
		__arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess {nameof(readConnection)} = {readConnection} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __result = this.__item0.Create(family, readConnection);
			__stopWatch.Stop();
			// ElapsedMilliseconds is a whole number of milliseconds, so a call taking 0.9 ms is
			// logged as 0.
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
			const string __methodName = "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.WorkingDrawingsRegisterDataCreator.get_FamilyInterfaceType";
			var __arguments = new System.Text.StringBuilder();
			// FamilyInterfaceType has no arguments, so the argument text logged here is always
			// empty.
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
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				// Bare throw keeps the original exception and its stack trace, so callers see
				// exactly what the inner creator threw.
				throw;
			}
		}
	}
}

#pragma warning restore
#endregion </generated>
