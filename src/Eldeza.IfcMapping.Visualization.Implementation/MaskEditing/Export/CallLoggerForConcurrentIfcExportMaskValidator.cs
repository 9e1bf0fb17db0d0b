/*
 * Wraps another IConcurrentIfcExportMaskValidator and passes TryGetError through to it unchanged,
 * adding logging around the call. Each call writes a Debug entry with the context argument. It
 * then times the inner call with a stopwatch and logs the boolean result with the elapsed
 * milliseconds. The out error text is handed back to the caller but never logged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentIfcExportMaskValidator : IConcurrentIfcExportMaskValidator {
	private readonly IConcurrentIfcExportMaskValidator __item0;
	private readonly ILogger _logger;
	internal CallLoggerForConcurrentIfcExportMaskValidator(IConcurrentIfcExportMaskValidator __value, ILogger logger) {
		__value.ThrowIfNull("__value");
		logger.ThrowIfNull("logger");
		_logger = logger;
		__item0 = __value;
	}

	public bool TryGetError(IfcExportMaskEditorContext context, out string error) {
		// The logged name is fixed text naming the wrapped implementation's method, not something
		// read from the inner instance.
		var methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.ConcurrentIfcExportMaskValidator.TryGetError";
		var builder = new StringBuilder();
		_ = builder.Append($"Eldeza.IfcMapping.Visualization.IfcExportMaskEditorContext context = {context} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
		var stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try {
			bool __return_value = __item0.TryGetError(context, out error);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __return_value, stopwatch.ElapsedMilliseconds);
			return __return_value;
		} catch (Exception __exception_0) {
			_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception_0);
			throw;
		}

	}
}
