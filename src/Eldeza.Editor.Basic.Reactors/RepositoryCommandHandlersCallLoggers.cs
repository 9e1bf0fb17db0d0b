/*
 * Wraps six repository command handlers in logging proxies that all follow one pattern. Each proxy
 * takes a single object, casts it to both the non-generic and the typed concurrent handler
 * interface, and forwards TryHandle to the typed view. Around that forwarded call, TryHandle logs
 * the input at Debug and times the inner call with a Stopwatch. It then either logs the Boolean
 * result and the whole milliseconds at Debug, or logs the exception at Warning and rethrows it.
 * The proxies keep no state beyond the wrapped handler and the logger, so the inner handler's
 * result, out value and exceptions reach the caller as received.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors
{
    /// <summary>
    /// Proxy for the handler that answers CreateNewExternalRepositoryCommand with a fallible output
    /// carrying an ExternalWriteAccessRepositoryDescriptor. It implements the same two interfaces
    /// as that handler, so it can be used wherever the handler is expected. DebuggerStepThrough
    /// makes the debugger step over this wrapper's own code.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentCreateNewExternalRepositoryCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<
            global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<
                global::Eldeza.ModelsRepository.DataProvider.ExternalWriteAccessRepositoryDescriptor>,
            global::Eldeza.Editor.Basic.Events.CreateNewExternalRepositoryCommand>,
        global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
    {
        /// <summary>
        /// This is the same object as __item1, seen through the non-generic handler interface; the
        /// constructor assigns both fields from one argument.
        /// </summary>
        private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;

        private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<
            global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<
                global::Eldeza.ModelsRepository.DataProvider.ExternalWriteAccessRepositoryDescriptor>,
            global::Eldeza.Editor.Basic.Events.CreateNewExternalRepositoryCommand> __item1;

        /// <summary>
        /// Receives the entry, exit and exception messages of every TryHandle call on this proxy.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// The handler is taken as Object so that one constructor shape fits every proxy. The null
        /// guards run before any cast, so a null handler or logger fails with an argument exception
        /// and never leaves a null field.
        /// </summary>
        internal CallLoggerForConcurrentCreateNewExternalRepositoryCommandHandler(global::System.Object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
            // Both casts are checked casts. If the object does not implement both interfaces, the
            // constructor throws InvalidCastException and no proxy is created.
            this.__item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.ModelsRepository.DataProvider.ExternalWriteAccessRepositoryDescriptor>, global::Eldeza.Editor.Basic.Events.CreateNewExternalRepositoryCommand>)__value;
        }

        public global::System.Boolean TryHandle(global::Eldeza.Editor.Basic.Events.CreateNewExternalRepositoryCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.ModelsRepository.DataProvider.ExternalWriteAccessRepositoryDescriptor> output)
        {
            // This fixed literal names the wrapped handler class, not this proxy, so renaming the
            // handler leaves the logged name unchanged.
            var name = "Eldeza.Editor.Basic.Reactors.ConcurrentCreateNewExternalRepositoryCommandHandler.TryHandle";
            var stringBuilder = new global::System.Text.StringBuilder();
            // The input is rendered through its ToString by interpolation, and a null input leaves
            // the text after the equals sign empty instead of throwing. The trailing space is part
            // of the logged text.
            stringBuilder.Append($"Eldeza.Editor.Basic.Events.CreateNewExternalRepositoryCommand input = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", name, stringBuilder.ToString());
            // The Stopwatch starts after the entry log, so the measured time covers only the inner
            // TryHandle call.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The out parameter is passed straight through, so output holds exactly what the
                // wrapped handler assigned, including null when it returns false.
                var result = this.__item1.TryHandle(input, out output);
                stopwatch.Stop();
                // ElapsedMilliseconds counts whole milliseconds and drops the fraction: an inner
                // call of 0.8 ms logs 0, and one of 12.6 ms logs 12. The output value is never
                // logged, only the Boolean result.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", name, result, (global::System.Int64)stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception __exception)
            {
                // A throwing call gets no exit entry and no elapsed time, so this Warning entry is
                // its only record after the entry log.
                this._logger.Warning("{MethodName} throws {@Exception}", name, __exception);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the inner handler's failure as if the proxy were absent.
                throw;
            }
        }
    }

    /// <summary>
    /// Proxy for the handler of DeleteRepositoryFromFileSystemCommand, whose fallible output
    /// carries EmptyOutput. The wrapped call's Boolean result and output object are returned
    /// exactly as received.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentDeleteRepositoryFromFileSystemCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<
            global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<
                global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
            global::Eldeza.Editor.Basic.Events.DeleteRepositoryFromFileSystemCommand>,
        global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
    {
        private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;

        /// <summary>
        /// TryHandle calls the handler through this typed view; __item0 refers to the same
        /// instance.
        /// </summary>
        private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<
            global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<
                global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
            global::Eldeza.Editor.Basic.Events.DeleteRepositoryFromFileSystemCommand> __item1;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Throws before assigning any field when either argument is null, and throws
        /// InvalidCastException when the object lacks either handler interface.
        /// </summary>
        internal CallLoggerForConcurrentDeleteRepositoryFromFileSystemCommandHandler(global::System.Object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Basic.Events.DeleteRepositoryFromFileSystemCommand>)__value;
        }

        public global::System.Boolean TryHandle(global::Eldeza.Editor.Basic.Events.DeleteRepositoryFromFileSystemCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput> output)
        {
            // The logged name is ConcurrentDeleteRepositoryFromFileSystemCommandHandler, so
            // searching the log by that handler's name finds these entries.
            var name = "Eldeza.Editor.Basic.Reactors.ConcurrentDeleteRepositoryFromFileSystemCommandHandler.TryHandle";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.Editor.Basic.Events.DeleteRepositoryFromFileSystemCommand input = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", name, stringBuilder.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // An exception from the delete handler goes to the catch below, where it is logged
                // at Warning and rethrown. A false result is not an exception and appears only in
                // the Debug exit entry.
                var result = this.__item1.TryHandle(input, out output);
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", name, result, (global::System.Int64)stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", name, __exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Proxy for the handler of GetActualFamilyFacadeDatasCommand. Its output is a
    /// ConstantDictionary keyed by FamilyFacadeId rather than a fallible output, so the returned
    /// Boolean is the only success signal the proxy logs.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentGetActualFamilyFacadeDatasCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<
            global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<
                global::Eldeza.ModelsRepository.DataProvider.FamilyFacadeId,
                global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>,
            global::Eldeza.Editor.Basic.Events.GetActualFamilyFacadeDatasCommand>,
        global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
    {
        private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;

        private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<
            global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<
                global::Eldeza.ModelsRepository.DataProvider.FamilyFacadeId,
                global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>,
            global::Eldeza.Editor.Basic.Events.GetActualFamilyFacadeDatasCommand> __item1;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentGetActualFamilyFacadeDatasCommandHandler(global::System.Object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
            // If the object given is some other handler type, this cast throws instead of
            // producing a proxy that would fail later.
            this.__item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<global::Eldeza.ModelsRepository.DataProvider.FamilyFacadeId, global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>, global::Eldeza.Editor.Basic.Events.GetActualFamilyFacadeDatasCommand>)__value;
        }

        public global::System.Boolean TryHandle(global::Eldeza.Editor.Basic.Events.GetActualFamilyFacadeDatasCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<global::Eldeza.ModelsRepository.DataProvider.FamilyFacadeId, global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData> output)
        {
            var name = "Eldeza.Editor.Basic.Reactors.ConcurrentGetActualFamilyFacadeDatasCommandHandler.TryHandle";
            var stringBuilder = new global::System.Text.StringBuilder();
            // Only the command is rendered here; the returned dictionary is never written to the
            // log, however many entries it holds.
            stringBuilder.Append($"Eldeza.Editor.Basic.Events.GetActualFamilyFacadeDatasCommand input = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", name, stringBuilder.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The dictionary assigned by the inner handler is handed to the caller directly,
                // with no copy made here.
                var result = this.__item1.TryHandle(input, out output);
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", name, result, (global::System.Int64)stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", name, __exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Proxy for the handler of GetDataForIndirectFormulaEditingCommand, whose fallible output
    /// carries DataForIndirectFormulaEditingWithSingleDependencyInstance.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentGetDataForIndirectFormulaEditingCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<
            global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<
                global::Eldeza.Editor.Basic.Events.DataForIndirectFormulaEditingWithSingleDependencyInstance>,
            global::Eldeza.Editor.Basic.Events.GetDataForIndirectFormulaEditingCommand>,
        global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
    {
        private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;

        private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<
            global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<
                global::Eldeza.Editor.Basic.Events.DataForIndirectFormulaEditingWithSingleDependencyInstance>,
            global::Eldeza.Editor.Basic.Events.GetDataForIndirectFormulaEditingCommand> __item1;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentGetDataForIndirectFormulaEditingCommandHandler(global::System.Object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
            // This cast fixes the generic arguments to the formula editing types; a handler built
            // for other command or output types throws InvalidCastException here.
            this.__item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Editor.Basic.Events.DataForIndirectFormulaEditingWithSingleDependencyInstance>, global::Eldeza.Editor.Basic.Events.GetDataForIndirectFormulaEditingCommand>)__value;
        }

        public global::System.Boolean TryHandle(global::Eldeza.Editor.Basic.Events.GetDataForIndirectFormulaEditingCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Editor.Basic.Events.DataForIndirectFormulaEditingWithSingleDependencyInstance> output)
        {
            // This name appears in all three log entries of one call, so the entry, exit and
            // exception records of this handler can be matched by it.
            var name = "Eldeza.Editor.Basic.Reactors.ConcurrentGetDataForIndirectFormulaEditingCommandHandler.TryHandle";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.Editor.Basic.Events.GetDataForIndirectFormulaEditingCommand input = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", name, stringBuilder.ToString());
            // Timing starts only after the argument text has been built and logged, so the cost of
            // rendering the command is not counted.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = this.__item1.TryHandle(input, out output);
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", name, result, (global::System.Int64)stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception __exception)
            {
                // Exceptions are logged as the whole exception object, not only its message,
                // before being rethrown unchanged.
                this._logger.Warning("{MethodName} throws {@Exception}", name, __exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Proxy for the handler of GetDwgViewTemplateWithFamilyFacadeDatasCommand. Its output type
    /// DwgViewTemplateWithFamilyFacadeDatas is returned directly, without a fallible output around
    /// it.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentGetDwgViewTemplateWithFamilyFacadeDatasCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<
            global::Eldeza.Editor.Basic.Events.DwgViewTemplateWithFamilyFacadeDatas,
            global::Eldeza.Editor.Basic.Events.GetDwgViewTemplateWithFamilyFacadeDatasCommand>,
        global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
    {
        private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;

        private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<
            global::Eldeza.Editor.Basic.Events.DwgViewTemplateWithFamilyFacadeDatas,
            global::Eldeza.Editor.Basic.Events.GetDwgViewTemplateWithFamilyFacadeDatasCommand> __item1;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentGetDwgViewTemplateWithFamilyFacadeDatasCommandHandler(global::System.Object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
            // Both casts act on the same argument, so the two fields always refer to one handler
            // instance.
            this.__item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.Editor.Basic.Events.DwgViewTemplateWithFamilyFacadeDatas, global::Eldeza.Editor.Basic.Events.GetDwgViewTemplateWithFamilyFacadeDatasCommand>)__value;
        }

        public global::System.Boolean TryHandle(global::Eldeza.Editor.Basic.Events.GetDwgViewTemplateWithFamilyFacadeDatasCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.Editor.Basic.Events.DwgViewTemplateWithFamilyFacadeDatas output)
        {
            var name = "Eldeza.Editor.Basic.Reactors.ConcurrentGetDwgViewTemplateWithFamilyFacadeDatasCommandHandler.TryHandle";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.Editor.Basic.Events.GetDwgViewTemplateWithFamilyFacadeDatasCommand input = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", name, stringBuilder.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // When the inner handler returns false, MaybeNullWhen(false) tells callers that
                // output may be null, and the proxy passes that value on as it is.
                var result = this.__item1.TryHandle(input, out output);
                stopwatch.Stop();
                // The exit entry is written only on a normal return, after the Stopwatch has been
                // stopped, so logging time is excluded from the figure.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", name, result, (global::System.Int64)stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", name, __exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Proxy for the handler of OpenExistingExternalRepositoryForReadCommand, whose fallible output
    /// carries an ExternalReadAccessRepositoryDescriptor. It mirrors the write-access proxy above.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentOpenExistingExternalRepositoryForReadCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<
            global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<
                global::Eldeza.ModelsRepository.DataProvider.ExternalReadAccessRepositoryDescriptor>,
            global::Eldeza.Editor.Basic.Events.OpenExistingExternalRepositoryForReadCommand>,
        global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
    {
        private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;

        private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<
            global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<
                global::Eldeza.ModelsRepository.DataProvider.ExternalReadAccessRepositoryDescriptor>,
            global::Eldeza.Editor.Basic.Events.OpenExistingExternalRepositoryForReadCommand> __item1;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentOpenExistingExternalRepositoryForReadCommandHandler(global::System.Object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
            // An object that implements only the write-access create handler does not match these
            // generic arguments, and this cast throws for it.
            this.__item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.ModelsRepository.DataProvider.ExternalReadAccessRepositoryDescriptor>, global::Eldeza.Editor.Basic.Events.OpenExistingExternalRepositoryForReadCommand>)__value;
        }

        public global::System.Boolean TryHandle(global::Eldeza.Editor.Basic.Events.OpenExistingExternalRepositoryForReadCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.ModelsRepository.DataProvider.ExternalReadAccessRepositoryDescriptor> output)
        {
            var name = "Eldeza.Editor.Basic.Reactors.ConcurrentOpenExistingExternalRepositoryForReadCommandHandler.TryHandle";
            var stringBuilder = new global::System.Text.StringBuilder();
            // The command's ToString decides what the log shows for it; this proxy adds only the
            // type name and the equals sign.
            stringBuilder.Append($"Eldeza.Editor.Basic.Events.OpenExistingExternalRepositoryForReadCommand input = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", name, stringBuilder.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Whatever the inner handler does, the proxy itself never changes the result or
                // the output; it only observes them.
                var result = this.__item1.TryHandle(input, out output);
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", name, result, (global::System.Int64)stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception __exception)
            {
                // The Stopwatch is left running on this path; it is a local and is discarded with
                // the call.
                this._logger.Warning("{MethodName} throws {@Exception}", name, __exception);
                throw;
            }
        }
    }
}
