/*
 * Wraps another object instance creator and forwards every call to it unchanged. Before each call
 * it writes a debug entry with the arguments, and after it writes one with the result and the
 * elapsed milliseconds. All four methods follow the same steps: build an argument string, log it,
 * start a stopwatch, call the wrapped creator, then log and return its result. When the wrapped
 * call throws, the exception is logged as a warning and rethrown, so callers see the same result
 * or failure as without the wrapper.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.Cloning.Implementation
{
    /// <summary>
    /// Implements the same interface it wraps, so it can stand in wherever a creator is expected
    /// while the inner creator does the real work.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    internal sealed class CallLoggerForObjectInstanceCreator : global::Eldeza.ModelsRepository.Cloning.Implementation.IObjectInstanceCreator
    {
        /// <summary>
        /// The creator every call is forwarded to; never null after construction.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.Cloning.Implementation.IObjectInstanceCreator __item0;
        /// <summary>
        /// Receives the call, return and failure entries; never null after construction.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForObjectInstanceCreator(global::Eldeza.ModelsRepository.Cloning.Implementation.IObjectInstanceCreator __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both guards run before any field is set, so a null creator or logger makes
            // construction fail and no method has to check either field.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Eldeza.ModelsRepository.Cloning.Implementation.IObjectInstanceCreator>(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");
            this._logger = logger;
            this.__item0 = __value;
        }

        public global::Eldeza.ModelsRepository.Objects.IReadWriteRepositoryObject CreateObject(global::Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject model, global::System.Type ifaceType)
        {
            // The logged name is the wrapped implementation's method, not this class. Both
            // overloads log the same name, so their entries differ only by whether cloneFrom
            // appears in the argument text.
            string method = "Eldeza.ModelsRepository.Cloning.Implementation.ObjectInstanceCreator.CreateObject";
            StringBuilder args = new StringBuilder();
            // Each argument is rendered by string interpolation through its ToString, and a null
            // argument shows as nothing after its equals sign; the text is built on every call
            // before the logger is reached.
            args.Append($"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject model = {model} ");
            args.Append($"System.Type ifaceType = {ifaceType} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", method, args.ToString());
            // The stopwatch starts only after the entry is logged, so the logged time covers the
            // wrapped call alone.
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                // Whether null or not, the inner result is logged and returned as it is.
                global::Eldeza.ModelsRepository.Objects.IReadWriteRepositoryObject returnValue = __item0.CreateObject(model, ifaceType);
                sw.Stop();
                // ElapsedMilliseconds counts whole milliseconds with the fraction dropped, so a
                // call taking 0.8 ms is logged as 0.
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object)method, (object)returnValue, (object)sw.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                // The failure entry carries no elapsed time, because the stopwatch is stopped only
                // on the success path.
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (object)method, (object)ex);
                // A bare throw rethrows the same exception with its original stack trace, so the
                // wrapper changes no error behaviour.
                throw;
            }
        }
        public global::Eldeza.ModelsRepository.Objects.IReadWriteRepositoryObject CreateObject(global::Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject model, global::System.Type ifaceType, global::Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject cloneFrom)
        {
            // Same name as the two-argument overload above; the extra cloneFrom text is what tells
            // the two apart in the log.
            string method = "Eldeza.ModelsRepository.Cloning.Implementation.ObjectInstanceCreator.CreateObject";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject model = {model} ");
            args.Append($"System.Type ifaceType = {ifaceType} ");
            args.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject cloneFrom = {cloneFrom} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", method, args.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.Objects.IReadWriteRepositoryObject returnValue = __item0.CreateObject(model, ifaceType, cloneFrom);
                sw.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object)method, (object)returnValue, (object)sw.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (object)method, (object)ex);
                throw;
            }
        }
        public global::Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject CreateRootObject(global::Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess destinationRepositoryConnection, global::System.Type ifaceType)
        {
            // Both CreateRootObject overloads log this one name; the destination connection is
            // rendered through its ToString like every other argument.
            string method = "Eldeza.ModelsRepository.Cloning.Implementation.ObjectInstanceCreator.CreateRootObject";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess destinationRepositoryConnection = {destinationRepositoryConnection} ");
            args.Append($"System.Type ifaceType = {ifaceType} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", method, args.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject returnValue = __item0.CreateRootObject(destinationRepositoryConnection, ifaceType);
                sw.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object)method, (object)returnValue, (object)sw.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (object)method, (object)ex);
                throw;
            }
        }
        public global::Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject CreateRootObject(global::Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess destinationRepositoryConnection, global::System.Type ifaceType, global::Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryRootObject cloneFrom)
        {
            // Adds the root object to clone from to the argument text and passes it through; the
            // logging, timing and rethrow steps match the other three methods.
            string method = "Eldeza.ModelsRepository.Cloning.Implementation.ObjectInstanceCreator.CreateRootObject";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess destinationRepositoryConnection = {destinationRepositoryConnection} ");
            args.Append($"System.Type ifaceType = {ifaceType} ");
            args.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryRootObject cloneFrom = {cloneFrom} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", method, args.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject returnValue = __item0.CreateRootObject(destinationRepositoryConnection, ifaceType, cloneFrom);
                sw.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object)method, (object)returnValue, (object)sw.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (object)method, (object)ex);
                throw;
            }
        }
    }
}
