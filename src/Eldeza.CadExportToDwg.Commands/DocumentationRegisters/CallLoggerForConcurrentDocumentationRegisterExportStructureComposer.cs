/*
 * Wraps a documentation-register export structure composer and logs each Compose call at debug
 * level: the call with its input, then the result and elapsed milliseconds. Failures are logged as
 * warnings and rethrown, so callers see the same exception as without the wrapper.
 */
using Eldeza.CadExportToDwg.Commands.Tables;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.TableView.Render;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadExportToDwg.Commands.DocumentationRegisters;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDocumentationRegisterExportStructureComposer : IConcurrentTableExportStructureComposer<DocumentationRegisterFillInput>
{
	private readonly IConcurrentTableExportStructureComposer<DocumentationRegisterFillInput> __item0;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentDocumentationRegisterExportStructureComposer(IConcurrentTableExportStructureComposer<DocumentationRegisterFillInput> __value, ILogger logger)
	{
		ThrowIf.Argument.IsNull(__value);
		ThrowIf.Argument.IsNull(logger);
		_logger = logger;
		__item0 = __value;
	}

	public TableRenderStructure Compose(DocumentationRegisterFillInput input)
	{
		// The logged name is the wrapped composer's method, not this wrapper's, so log entries
		// read as calls to the real implementation.
		var methodName = "Eldeza.CadExportToDwg.Commands.DocumentationRegisters.ConcurrentDocumentationRegisterExportStructureComposer.Compose";
		var arguments = new StringBuilder();
		// The input is rendered through its ToString in the interpolation; a null input prints as
		// empty text.
		arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterFillInput input = {input} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			var result = __item0.Compose(input);
			// The stopwatch is stopped before logging so the logger's own time is not counted in
			// the reported duration.
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			// A bare throw keeps the original stack trace; no elapsed time is logged on this path.
			throw;
		}
	}
}
