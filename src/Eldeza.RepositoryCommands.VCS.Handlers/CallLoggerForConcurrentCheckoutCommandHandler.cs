/*
 * Logs and times calls to a CheckoutCommand handler, forwarding each TryHandle to the wrapped
 * object unchanged. The constructor casts the given object to both the untyped and the typed
 * handler interfaces. Each call writes a debug entry naming
 * ConcurrentCheckoutCommandHandler.TryHandle with the input. On return, it logs the result and
 * elapsed milliseconds; on an exception, it logs a warning and rethrows.
 */
using System.Linq;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Guard;
using System.Text;
using System.Diagnostics;
using Prisarix.Common.Logging;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container;

namespace Eldeza.RepositoryCommands.VCS.Handlers
{
	[DebuggerStepThrough]
	[Interceptors.InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentCheckoutCommandHandler :
						IConcurrentRepositoryCommandHandler<EmptyOutput, CheckoutCommand>
	{
		private readonly IConcurrentRepositoryCommandHandler __item0;
		private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, CheckoutCommand> __item1;
		private readonly ILogger _logger;
		/// <summary>
		/// Both the value and the logger must be non-null; the value must also implement both
		/// handler interfaces, or a cast fails here.
		/// </summary>
		internal CallLoggerForConcurrentCheckoutCommandHandler(object __value, ILogger logger)
		{
			ThrowIf.Argument.IsNull(__value);
			ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			__item0 = (IConcurrentRepositoryCommandHandler)__value;
			__item1 = (IConcurrentRepositoryCommandHandler<EmptyOutput, CheckoutCommand>)__value;

		}
		public bool TryHandle(CheckoutCommand input, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out EmptyOutput output)
		{
			var __methodName = "Eldeza.RepositoryCommands.VCS.Handlers.ConcurrentCheckoutCommandHandler.TryHandle";
			var __sb = new StringBuilder();
			__sb.Append($"Eldeza.RepositoryCommands.VCS.CheckoutCommand input = {input} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			// The stopwatch starts after the entry log line, so the logged time covers only the
			// inner TryHandle call.
			var __sw = Stopwatch.StartNew();
			try
			{
				var __result = __item1
								.TryHandle(input, out output);

				__sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
				return __result;
			}
			catch (System.Exception ex)
			{
				// The exception is passed as a structured log property, and the bare throw keeps
				// the original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
	}
}
