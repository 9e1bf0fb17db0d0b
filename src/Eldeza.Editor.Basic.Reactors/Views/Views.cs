/*
 * Wraps concurrent repository command handlers for view commands in logging proxies, one per
 * command type, and every proxy behaves the same way. A proxy receives the real handler as an
 * object, keeps it under both the generic and the non-generic handler interface, and forwards
 * TryHandle to it unchanged. Around that call it writes a debug entry with the handled method's
 * name and the input's text, and times the call with a stopwatch. It then writes a second debug
 * entry with the result and the elapsed milliseconds. On any exception it writes a warning with
 * the exception and rethrows it.
 */
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Editor.Basic.Events.Views;
using JetBrains.Annotations;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.Editor.Basic.Reactors.Views {
    /// <summary>
    /// Logging proxy for the RemoveSpecificationViewCommand handler. DebuggerStepThrough makes the
    /// debugger step through this class instead of stopping in it.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentRemoveSpecificationViewCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, RemoveSpecificationViewCommand>, IConcurrentRepositoryCommandHandler {
        /// <summary>
        /// The wrapped handler, seen through the non-generic interface that this proxy also
        /// declares.
        /// </summary>
        private readonly IConcurrentRepositoryCommandHandler _untypedHandler;
        private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, RemoveSpecificationViewCommand> _handler;
        private readonly ILogger _logger;

        /// <summary>
        /// The value must implement both handler interfaces. Once both null checks pass, the casts
        /// throw InvalidCastException for any object that implements only one of them.
        /// </summary>
        internal CallLoggerForConcurrentRemoveSpecificationViewCommandHandler(object value, ILogger logger) {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            _untypedHandler = (IConcurrentRepositoryCommandHandler)value;
            _handler = (IConcurrentRepositoryCommandHandler<EmptyOutput, RemoveSpecificationViewCommand>)value;
        }

        /// <summary>
        /// The logged method name is the wrapped handler's, not the proxy's, so log entries point
        /// at the real handler.
        /// </summary>
        public bool TryHandle([CanBeNull] RemoveSpecificationViewCommand input, [MaybeNullWhen(false)] out EmptyOutput output) {
            var methodName = "Eldeza.Editor.Basic.Reactors.Views.ConcurrentRemoveSpecificationViewCommandHandler.TryHandle";
            StringBuilder sb = new StringBuilder();
            // String interpolation logs the input's ToString text, and a null input gives an empty
            // value here rather than throwing.
            sb.Append($"Eldeza.Editor.Basic.Events.Views.RemoveSpecificationViewCommand input = {input} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var watch = Stopwatch.StartNew();
            try {
            var result = _handler.TryHandle(input, out output);
            // The stopwatch is stopped only on the success path, so the warning written for a
            // throwing call carries no elapsed time.
            watch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, watch.ElapsedMilliseconds);
            return result;
        } catch (Exception e) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            // A bare throw keeps the original exception and stack trace; the proxy only adds the
            // warning entry.
            throw;
        }
        }
    }
}
namespace Eldeza.Editor.Basic.Reactors.Views {
    /// <summary>
    /// Proxy of the same shape for the RemoveTableViewCommand handler. Its constructor casts fail
    /// if the given object does not implement both interfaces for this command.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentRemoveTableViewCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, RemoveTableViewCommand>, IConcurrentRepositoryCommandHandler {
        private readonly IConcurrentRepositoryCommandHandler _untypedHandler;
        private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, RemoveTableViewCommand> _handler;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentRemoveTableViewCommandHandler(object value, ILogger logger) {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            _untypedHandler = (IConcurrentRepositoryCommandHandler)value;
            _handler = (IConcurrentRepositoryCommandHandler<EmptyOutput, RemoveTableViewCommand>)value;
        }

        public bool TryHandle([CanBeNull] RemoveTableViewCommand input, [MaybeNullWhen(false)] out EmptyOutput output) {
            var methodName = "Eldeza.Editor.Basic.Reactors.Views.ConcurrentRemoveTableViewCommandHandler.TryHandle";
            StringBuilder sb = new StringBuilder();
            // The logged argument text is the command's full type name, then "input =", then the
            // command's ToString result.
            sb.Append($"Eldeza.Editor.Basic.Events.Views.RemoveTableViewCommand input = {input} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var watch = Stopwatch.StartNew();
            try {
            var result = _handler.TryHandle(input, out output);
            watch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, watch.ElapsedMilliseconds);
            return result;
        } catch (Exception e) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            throw;
        }
        }
    }
}
namespace Eldeza.Editor.Basic.Reactors.Views {
    /// <summary>
    /// Unlike the two proxies above, this class is public. Its constructor is still internal, so
    /// only code in the same assembly can create it.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentReplaceGraphicSymbolsCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, ReplaceGraphicSymbolsCommand>, IConcurrentRepositoryCommandHandler {
        private readonly IConcurrentRepositoryCommandHandler _untypedHandler;
        private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, ReplaceGraphicSymbolsCommand> _handler;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentReplaceGraphicSymbolsCommandHandler(object value, ILogger logger) {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            _untypedHandler = (IConcurrentRepositoryCommandHandler)value;
            _handler = (IConcurrentRepositoryCommandHandler<EmptyOutput, ReplaceGraphicSymbolsCommand>)value;
        }

        public bool TryHandle([CanBeNull] ReplaceGraphicSymbolsCommand input, [MaybeNullWhen(false)] out EmptyOutput output) {
            var methodName = "Eldeza.Editor.Basic.Reactors.Views.ConcurrentReplaceGraphicSymbolsCommandHandler.TryHandle";
            StringBuilder sb = new StringBuilder();
            sb.Append($"Eldeza.Editor.Basic.Events.Views.ReplaceGraphicSymbolsCommand input = {input} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var watch = Stopwatch.StartNew();
            try {
            // The out value comes straight from the wrapped call. If that call throws, the
            // exception is rethrown and the caller never receives an output.
            var result = _handler.TryHandle(input, out output);
            watch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, watch.ElapsedMilliseconds);
            return result;
        } catch (Exception e) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            throw;
        }
        }
    }
}
namespace Eldeza.Editor.Basic.Reactors.Views {
    /// <summary>
    /// Public proxy for the ResizeGraphicSymbolsCommand handler, built the same way as the others.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentResizeGraphicSymbolsCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, ResizeGraphicSymbolsCommand>, IConcurrentRepositoryCommandHandler {
        private readonly IConcurrentRepositoryCommandHandler _untypedHandler;
        private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, ResizeGraphicSymbolsCommand> _handler;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentResizeGraphicSymbolsCommandHandler(object value, ILogger logger) {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            _untypedHandler = (IConcurrentRepositoryCommandHandler)value;
            _handler = (IConcurrentRepositoryCommandHandler<EmptyOutput, ResizeGraphicSymbolsCommand>)value;
        }

        public bool TryHandle([CanBeNull] ResizeGraphicSymbolsCommand input, [MaybeNullWhen(false)] out EmptyOutput output) {
            var methodName = "Eldeza.Editor.Basic.Reactors.Views.ConcurrentResizeGraphicSymbolsCommandHandler.TryHandle";
            StringBuilder sb = new StringBuilder();
            sb.Append($"Eldeza.Editor.Basic.Events.Views.ResizeGraphicSymbolsCommand input = {input} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var watch = Stopwatch.StartNew();
            try {
            var result = _handler.TryHandle(input, out output);
            watch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, watch.ElapsedMilliseconds);
            // ElapsedMilliseconds is truncated to whole milliseconds, so a call that takes 0.8 ms
            // is logged as 0 ms.
            return result;
        } catch (Exception e) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            throw;
        }
        }
    }
}
namespace Eldeza.Editor.Basic.Reactors.Views {
    /// <summary>
    /// Internal proxy for the UpdateViewTemplateAssignmentCommand handler.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentUpdateViewTemplateAssignmentCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, UpdateViewTemplateAssignmentCommand>, IConcurrentRepositoryCommandHandler {
        private readonly IConcurrentRepositoryCommandHandler _untypedHandler;
        private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, UpdateViewTemplateAssignmentCommand> _handler;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentUpdateViewTemplateAssignmentCommandHandler(object value, ILogger logger) {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            _untypedHandler = (IConcurrentRepositoryCommandHandler)value;
            _handler = (IConcurrentRepositoryCommandHandler<EmptyOutput, UpdateViewTemplateAssignmentCommand>)value;
        }

        public bool TryHandle([CanBeNull] UpdateViewTemplateAssignmentCommand input, [MaybeNullWhen(false)] out EmptyOutput output) {
            var methodName = "Eldeza.Editor.Basic.Reactors.Views.ConcurrentUpdateViewTemplateAssignmentCommandHandler.TryHandle";
            StringBuilder sb = new StringBuilder();
            sb.Append($"Eldeza.Editor.Basic.Events.Views.UpdateViewTemplateAssignmentCommand input = {input} ");
            // The arguments text is built once and passed as a single value to the {Arguments}
            // placeholder of the message template.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var watch = Stopwatch.StartNew();
            try {
            var result = _handler.TryHandle(input, out output);
            watch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, watch.ElapsedMilliseconds);
            // The result is logged before it is returned, so a false result from the wrapped
            // handler is recorded the same way as true.
            return result;
        } catch (Exception e) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            throw;
        }
        }
    }
}
