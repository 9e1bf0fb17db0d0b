/*
 * Adds call logging around a handler for AmendCommitInNewBranchCommand. One object passed to the
 * constructor serves as both the untyped and the typed handler. Each TryHandle call writes a debug
 * line with the command, times the forwarded TryHandle with a stopwatch, and logs the boolean
 * result and elapsed milliseconds. If the inner call throws, it logs a warning carrying the
 * exception and rethrows it unchanged.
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
	public sealed class CallLoggerForConcurrentAmendCommitInNewBranchCommandHandler :
						IConcurrentRepositoryCommandHandler<EmptyOutput, AmendCommitInNewBranchCommand>
	{
		private readonly IConcurrentRepositoryCommandHandler __item0;
		private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, AmendCommitInNewBranchCommand> __item1;
		private readonly ILogger _logger;
		/// <summary>
		/// Null checks run before the casts; a non-null object that does not implement the generic
		/// interface for this command throws InvalidCastException during construction.
		/// </summary>
		internal CallLoggerForConcurrentAmendCommitInNewBranchCommandHandler(object __value, ILogger logger)
		{
			ThrowIf.Argument.IsNull(__value);
			ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			__item0 = (IConcurrentRepositoryCommandHandler)__value;
			__item1 = (IConcurrentRepositoryCommandHandler<EmptyOutput, AmendCommitInNewBranchCommand>)__value;

		}
		public bool TryHandle(AmendCommitInNewBranchCommand input, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out EmptyOutput output)
		{
			var __methodName = "Eldeza.RepositoryCommands.VCS.Handlers.ConcurrentAmendCommitInNewBranchCommandHandler.TryHandle";
			var __sb = new StringBuilder();
			// The input is formatted through its ToString, so the logged text depends on how the
			// command type renders itself.
			__sb.Append($"Eldeza.RepositoryCommands.VCS.AmendCommitInNewBranchCommand input = {input} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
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
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				// The rethrow preserves the exception, so this wrapper never changes whether a
				// call succeeds; it only records the outcome.
				throw;
			}
		}
	}
}
