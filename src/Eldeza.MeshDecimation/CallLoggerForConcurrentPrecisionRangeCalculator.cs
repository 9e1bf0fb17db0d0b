/*
 * Wraps another precision-range calculator and logs both of its range methods in the same way.
 * Each call writes a Debug entry with the bounding box text on entry, a Debug entry with the
 * returned range and elapsed milliseconds on return, and a Warning on failure. Each method
 * delegates to the wrapped instance given to the constructor and returns or rethrows its outcome
 * unchanged, so putting this wrapper in or taking it out changes only the logging.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.Logging;

#pragma warning disable CS8669

namespace Eldeza.MeshDecimation;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPrecisionRangeCalculator : IConcurrentPrecisionRangeCalculator
{
	private readonly ILogger _logger;
	private readonly IConcurrentPrecisionRangeCalculator __item0;

	internal CallLoggerForConcurrentPrecisionRangeCalculator(IConcurrentPrecisionRangeCalculator __value, Prisarix.Common.Logging.ILogger logger)
	{
		// Both arguments are checked before any field is set, so a wrapper never exists with a
		// null inner calculator or logger.
		ThrowIf.Argument.IsNull(__value, nameof(__value)); ThrowIf.Argument.IsNull(logger, nameof(logger));
		this._logger = logger;
		this.__item0 = __value;
	}

 	[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "CA2000")]
	public PrecisionRange GetOriginalGraphicRange(Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox)
	{
		const string __m = "Eldeza.MeshDecimation.ConcurrentPrecisionRangeCalculator.GetOriginalGraphicRange";
		var __builder = new System.Text.StringBuilder();
		__builder.Append($"Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox = {boundingBox} ");
		this._logger.Debug($"{{MethodName}} is called {{Arguments}}", __m, __builder.ToString());
		// The stopwatch starts after the entry log, so the reported time covers only the inner
		// call.
		var __sw = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			PrecisionRange __ret = this.__item0.GetOriginalGraphicRange(boundingBox);
			__sw.Stop(); this._logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", __m, __ret, __sw.ElapsedMilliseconds);
			return __ret;
		}
		catch (Exception __e)
		{
			// Failures are logged as warnings and then rethrown, so no exception is swallowed
			// here.
			this._logger.Warning($"{{MethodName}} throws {{@Exception}}", __m, __e);
			throw;
		}
	}

 	[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "CA2000")]
	public PrecisionRange GetSimplifiedGraphicRange(Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox)
	{
		const string __m = "Eldeza.MeshDecimation.ConcurrentPrecisionRangeCalculator.GetSimplifiedGraphicRange";
		var __builder = new System.Text.StringBuilder();
		__builder.Append($"Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox = {boundingBox} ");
		this._logger.Debug($"{{MethodName}} is called {{Arguments}}", __m, __builder.ToString());
		var __sw = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			PrecisionRange __ret = this.__item0.GetSimplifiedGraphicRange(boundingBox);
			__sw.Stop(); this._logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", __m, __ret, __sw.ElapsedMilliseconds);
			return __ret;
		}
		catch (Exception __e)
		{
			this._logger.Warning($"{{MethodName}} throws {{@Exception}}", __m, __e);
			throw;
		}
	}
}

#pragma warning restore CS8669
