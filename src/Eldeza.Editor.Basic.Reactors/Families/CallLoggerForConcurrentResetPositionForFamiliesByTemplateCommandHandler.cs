/*
 * Instruments a ResetPositionForFamiliesByTemplateCommand handler with entry, exit and failure
 * logging. A single wrapped instance is held under the non-generic and generic handler interfaces,
 * set once in the constructor. Only the generic one is used for the call. TryHandle measures the
 * delegated call with a Stopwatch and returns its result unchanged.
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
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this wrapper, so stepping into TryHandle
    /// lands in the wrapped handler's code.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentResetPositionForFamiliesByTemplateCommandHandler :
        IConcurrentRepositoryCommandHandler<EmptyOutput, ResetPositionForFamiliesByTemplateCommand>
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, ResetPositionForFamiliesByTemplateCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentResetPositionForFamiliesByTemplateCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            // If the object does not implement this interface, construction fails before the
            // generic cast below is attempted.
            __item0 = (IConcurrentRepositoryCommandHandler)__value;
            __item1 = (IConcurrentRepositoryCommandHandler<EmptyOutput, ResetPositionForFamiliesByTemplateCommand>)__value;
        }

        public bool TryHandle(ResetPositionForFamiliesByTemplateCommand input, [MaybeNullWhen(false)] out EmptyOutput output)
        {
            var methodName =
                "Eldeza.Editor.Basic.Reactors.Families.ConcurrentResetPositionForFamiliesByTemplateCommandHandler.TryHandle";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.Editor.Basic.Events.Families.ResetPositionForFamiliesByTemplateCommand input = {input} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            ;
            try
            {
                // This is the only point where the command reaches real handling; everything else
                // in this method is logging and timing.
                var methodCallResult = __item1.TryHandle(input,out output);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName,
                    methodCallResult, stopwatch.ElapsedMilliseconds);
                return methodCallResult;
            }
            catch (System.Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                // The catch handles every Exception type; after the warning, the original
                // exception continues to the caller.
                throw;
            }
        }
    }
}
