using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadCommands.Implementation.Project
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentProjectDocumentCommandParametersProvider
	 : IConcurrentProjectDocumentCommandParametersProvider
	{
		private readonly IConcurrentProjectDocumentCommandParametersProvider __item0;
		private readonly ILogger _logger;
		
		internal CallLoggerForConcurrentProjectDocumentCommandParametersProvider(
		  IConcurrentProjectDocumentCommandParametersProvider __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		
		public bool TryGetParameters(
		  CadDocumentCookie document, 
		  [MaybeNullWhen(false)] out ProjectDocumentCommandParameters parameters)
		{
			const string methodName = "Eldeza.CadCommands.Implementation.Project.ConcurrentProjectDocumentCommandParametersProvider.TryGetParameters";
			var __sb = new StringBuilder();
			__sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, __sb.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = __item0.TryGetParameters(document, out parameters);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}
}
