/*
 * Forwards every Create call and FamilyInterfaceType read to a wrapped IDrawableFamilyDataCreator
 * and returns its result unchanged. Around each call it logs at Debug the call with its arguments,
 * then at Debug the result with the elapsed milliseconds, or at Warning any exception before
 * rethrowing it. Both members share the wrapped creator and logger fixed at construction.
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
internal sealed class CallLoggerForViewClipReferenceDataCreator : IDrawableFamilyDataCreator
{
	private readonly IDrawableFamilyDataCreator __item0;
	private readonly ILogger _logger;

	internal CallLoggerForViewClipReferenceDataCreator(IDrawableFamilyDataCreator __value, ILogger logger)
	{
		// Both dependencies are checked before either field is set, so a null argument fails
		// construction and the members never see a null field.
		ThrowIf.Argument.IsNull(__value, nameof(__value));
		ThrowIf.Argument.IsNull(logger, nameof(logger));
		
		_logger = logger;
		__item0 = __value;
	}

	public IDataCacheEntry<IDrawableFamilyData> Create(IDrawable family, IRepositoryReadAccess readConnection)
	{
		// The logged name is ViewClipReferenceDataCreator.Create rather than the name of this
		// wrapper, so log lines read as calls to that class.
		const string __methodName = "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.ViewClipReferenceDataCreator.Create";
		var __arguments = new System.Text.StringBuilder();
		// Arguments are rendered through string interpolation, so what appears depends on each
		// object's ToString, and a null argument shows as empty text after the equals sign.
		__arguments.Append($"Eldeza.ModelsRepository.BasicData.IDrawable {nameof(family)} = {family} ");
		__arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess {nameof(readConnection)} = {readConnection} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __result = this.__item0.Create(family, readConnection);
			__stopWatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
			// Bare throw rethrows the original exception with its stack trace intact, so the
			// wrapper only adds a log entry.
			throw;
		}
	}

	public Type FamilyInterfaceType
	{
		get
		{
			const string __methodName = "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.ViewClipReferenceDataCreator.get_FamilyInterfaceType";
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
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}
	}
}

#pragma warning restore
#endregion </generated>
