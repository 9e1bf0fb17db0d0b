/*
 * Decorates a handler of AddFamilyToProductCommand with call logging at debug and warning level.
 * One wrapped object is stored under both handler interfaces, and only the generic one is called.
 * Each TryHandle call writes an entry before the call and, on success, one with the result and
 * elapsed milliseconds. If the call throws, it writes a warning entry instead and the exception
 * propagates.
 */
using System;
using System.Text;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.Families
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentAddFamilyToProductCommandHandler :
        IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AddFamilyToProductCommand>
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AddFamilyToProductCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentAddFamilyToProductCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = (IConcurrentRepositoryCommandHandler)__value;
            // This cast pins the wrapped object to exactly this command and output pairing; a
            // handler for another command type cannot be wrapped here.
            __item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AddFamilyToProductCommand>)__value;
        }

        public bool TryHandle(AddFamilyToProductCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
        {
            var methodName =
                "Eldeza.Editor.Basic.Reactors.Families.ConcurrentAddFamilyToProductCommandHandler.TryHandle";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.Editor.Basic.Events.Families.AddFamilyToProductCommand input = {input} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            ;
            try
            {
                var methodCallResult = __item1.TryHandle(input,out output);
                stopwatch.Stop();
                // Only the boolean is logged, not the IFallibleCommandOutput, so a call that
                // returns true but reports a failure inside its output looks like any other
                // success in this log.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName,
                    methodCallResult, stopwatch.ElapsedMilliseconds);
                return methodCallResult;
            }
            catch (System.Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
    }
}
