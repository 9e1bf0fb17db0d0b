/*
 * Wraps a handler for AmendCommitCommand so that each TryHandle call is logged and timed. The
 * constructor casts one supplied object to both the untyped and the typed handler interfaces.
 * TryHandle logs the input at debug level, forwards the call with a stopwatch running, and then
 * logs either the returned flag with elapsed milliseconds or a warning with the exception before
 * rethrowing it. The logged method name is that of ConcurrentAmendCommitCommandHandler.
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
	public sealed class CallLoggerForConcurrentAmendCommitCommandHandler :
						IConcurrentRepositoryCommandHandler<EmptyOutput, AmendCommitCommand>
	{
		private readonly IConcurrentRepositoryCommandHandler __item0;
		private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, AmendCommitCommand> __item1;
		private readonly ILogger _logger;
		/// <summary>
		/// Both casts apply to the same object, so a value that lacks either interface fails here
		/// with InvalidCastException rather than on a later call.
		/// </summary>
		internal CallLoggerForConcurrentAmendCommitCommandHandler(object __value, ILogger logger)
		{
			ThrowIf.Argument.IsNull(__value);
			ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			__item0 = (IConcurrentRepositoryCommandHandler)__value;
			__item1 = (IConcurrentRepositoryCommandHandler<EmptyOutput, AmendCommitCommand>)__value;

		}
		public bool TryHandle(AmendCommitCommand input, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out EmptyOutput output)
		{
			var __methodName = "Eldeza.RepositoryCommands.VCS.Handlers.ConcurrentAmendCommitCommandHandler.TryHandle";
			var __sb = new StringBuilder();
			__sb.Append($"Eldeza.RepositoryCommands.VCS.AmendCommitCommand input = {input} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __sw = Stopwatch.StartNew();
			try
			{
				var __result = __item1
								.TryHandle(input, out output);

				__sw.Stop();
				// Only the forwarded call is timed, and only the boolean result is logged; the out
				// value is not.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
				return __result;
			}
			catch (System.Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				// A bare throw keeps the original stack trace, so callers still see the inner
				// handler's failure after the warning is written.
				throw;
			}
		}
	}
}
