/*
 * Wraps another detail-levels builder and logs each GenerateDetailLevels call around it. It writes
 * a Debug entry with the mesh text before delegating, a Debug entry with the result and elapsed
 * milliseconds afterwards, and a Warning with the exception if the inner call throws. The result
 * and any exception pass through unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Mesh;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

#pragma warning disable CS8669

namespace Eldeza.MeshDecimation;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDetailLevelsBuilder : IConcurrentDetailLevelsBuilder
{
	private readonly ILogger _logger;
	private readonly IConcurrentDetailLevelsBuilder __item0;

	internal CallLoggerForConcurrentDetailLevelsBuilder(IConcurrentDetailLevelsBuilder __value, Prisarix.Common.Logging.ILogger logger)
	{
		ThrowIf.Argument.IsNull(__value, nameof(__value)); ThrowIf.Argument.IsNull(logger, nameof(logger));
		this._logger = logger;
		this.__item0 = __value;
	}

 	[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "CA2000")]
	public ConstantList<DetailLevel> GenerateDetailLevels(Eldeza.Mesh.Mesh mesh)
	{
		// This fixed label appears in every log entry and names the wrapped implementation, not
		// this wrapper.
		const string __m = "Eldeza.MeshDecimation.ConcurrentDetailLevelsBuilder.GenerateDetailLevels";
		var __builder = new System.Text.StringBuilder();
		__builder.Append($"Eldeza.Mesh.Mesh mesh = {mesh} ");
		this._logger.Debug($"{{MethodName}} is called {{Arguments}}", __m, __builder.ToString());
		var __sw = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			ConstantList<DetailLevel> __ret = this.__item0.GenerateDetailLevels(mesh);
			__sw.Stop(); this._logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", __m, __ret, __sw.ElapsedMilliseconds);
			return __ret;
		}
		catch (Exception __e)
		{
			this._logger.Warning($"{{MethodName}} throws {{@Exception}}", __m, __e);
			// A bare throw rethrows the same exception with its stack trace, so callers see the
			// inner failure exactly as it happened.
			throw;
		}
	}
}
