/*
 * Logging wrapper around a ConvertGraphicsCommand handler. TryHandle logs its input at Debug level
 * and times the forwarded call. It then logs the returned flag and the elapsed milliseconds, or
 * logs a warning and rethrows if the inner handler throws. The wrapped object arrives untyped and
 * is cast to two handler interfaces, and only the generic one is called.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using Prisarix.Common.Logging;

using Eldeza.Interceptors;
using Eldeza.Editor.Basic.Events;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentConvertGraphicsCommandHandler: IConcurrentRepositoryCommandHandler<EmptyOutput, ConvertGraphicsCommand> {

		private readonly IConcurrentRepositoryCommandHandler __item0;
		private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, ConvertGraphicsCommand> __item1;
        private readonly ILogger _logger;
		
		internal CallLoggerForConcurrentConvertGraphicsCommandHandler(object __value, ILogger logger) {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
			
			_logger = logger;
			// Both casts run in the constructor, so an object that lacks either interface fails
			// here with an InvalidCastException rather than on the first call.
			__item0 = (IConcurrentRepositoryCommandHandler)__value;
			__item1 = (IConcurrentRepositoryCommandHandler<EmptyOutput, ConvertGraphicsCommand>)__value;
        }

		public bool TryHandle(ConvertGraphicsCommand input, [MaybeNullWhen(false)] out EmptyOutput output) {
			string MethodName = "Eldeza.Editor.Basic.Reactors.ConcurrentConvertGraphicsCommandHandler.TryHandle";            

			var __stringBuilder = new StringBuilder();
			__stringBuilder.Append($"Eldeza.Editor.Basic.Events.ConvertGraphicsCommand input = {input} ");
			
			_logger.Debug("{MethodName} is called {Arguments}", MethodName, __stringBuilder.ToString());

			var __stopWatch = System.Diagnostics.Stopwatch.StartNew();

			try
			{
				// output is passed straight through, so the caller receives whatever the inner
				// handler assigned; only the bool is logged, never the output itself.
				var __returnValue = __item1.TryHandle(input, out output);

				__stopWatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __returnValue, __stopWatch.ElapsedMilliseconds);

				return __returnValue;
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);

				throw;
			}
		}

	}
}
