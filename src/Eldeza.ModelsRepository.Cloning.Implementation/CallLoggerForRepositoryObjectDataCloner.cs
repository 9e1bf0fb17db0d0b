/*
 * Wraps another repository object data cloner and passes each call through to it, logging the
 * arguments at debug level before the call and the elapsed milliseconds after it. None of the
 * three methods returns a value, so the success entry holds only the method name and the time. A
 * failure in the wrapped cloner is logged as a warning and rethrown unchanged. The wrapped cloner
 * and the logger are set once in the constructor and read by every method.
 */
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.Cloning.Implementation
{
    /// <summary>
    /// Implements the same interface as the cloner it holds, so it can replace it wherever that
    /// interface is used.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    internal sealed class CallLoggerForRepositoryObjectDataCloner : global::Eldeza.ModelsRepository.Cloning.Implementation.IRepositoryObjectDataCloner
    {
        /// <summary>
        /// Receives every forwarded call; guaranteed non-null by the constructor.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.Cloning.Implementation.IRepositoryObjectDataCloner __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForRepositoryObjectDataCloner(global::Eldeza.ModelsRepository.Cloning.Implementation.IRepositoryObjectDataCloner __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // The null checks come first, so a missing cloner or logger fails construction instead
            // of failing later inside a logged call.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Eldeza.ModelsRepository.Cloning.Implementation.IRepositoryObjectDataCloner>(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");
            this._logger = logger;
            this.__item0 = __value;
        }

        public void CloneData(global::Eldeza.ModelsRepository.Cloning.ReferenceTraverser.ITraverseNode node, global::Eldeza.ModelsRepository.Cloning.ClonePair clonePair, global::Eldeza.ModelsRepository.Cloning.ICloningSession cloningSession, global::Eldeza.Cloning.Data.CloningParameters cloningParameters)
        {
            // Names the wrapped implementation's method rather than this class, so the log entries
            // carry the inner cloner's method name.
            string method = "Eldeza.ModelsRepository.Cloning.Implementation.RepositoryObjectDataCloner.CloneData";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.Cloning.ReferenceTraverser.ITraverseNode node = {node} ");
            args.Append($"Eldeza.ModelsRepository.Cloning.ClonePair clonePair = {clonePair} ");
            args.Append($"Eldeza.ModelsRepository.Cloning.ICloningSession cloningSession = {cloningSession} ");
            // All four arguments go into one text value through their ToString results; a null
            // argument appears as an empty value after its equals sign.
            args.Append($"Eldeza.Cloning.Data.CloningParameters cloningParameters = {cloningParameters} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", method, args.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                // The stopwatch started just above times only this call, not the building and
                // logging of the argument text.
                __item0.CloneData(node, clonePair, cloningSession, cloningParameters);
                sw.Stop();
                // With no return value, this entry reports only the name and the whole
                // milliseconds elapsed, for example 12 for a call of 12.9 ms.
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", (object)method, (object)sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                // On failure the elapsed time is not logged, and the bare throw keeps the
                // exception and its stack trace exactly as the inner cloner raised them.
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (object)method, (object)ex);
                throw;
            }
        }
        public void CloneInstanceValues(global::Eldeza.ModelsRepository.Cloning.ClonePair clonePair, global::Eldeza.ModelsRepository.Cloning.ICloningSession cloningSession)
        {
            // Both CloneInstanceValues overloads log this same name, so the argument names in the
            // text (clonePair or instanceValuesToClone) show which one ran.
            string method = "Eldeza.ModelsRepository.Cloning.Implementation.RepositoryObjectDataCloner.CloneInstanceValues";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.Cloning.ClonePair clonePair = {clonePair} ");
            args.Append($"Eldeza.ModelsRepository.Cloning.ICloningSession cloningSession = {cloningSession} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", method, args.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                __item0.CloneInstanceValues(clonePair, cloningSession);
                sw.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", (object)method, (object)sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (object)method, (object)ex);
                throw;
            }
        }
        public void CloneInstanceValues(global::Eldeza.ModelsRepository.Cloning.InstanceValuesToClone instanceValuesToClone, global::Eldeza.ModelsRepository.Cloning.ICloningSession cloningSession)
        {
            string method = "Eldeza.ModelsRepository.Cloning.Implementation.RepositoryObjectDataCloner.CloneInstanceValues";
            StringBuilder args = new StringBuilder();
            // Only the argument list differs from the overload above; the logging, timing and
            // rethrow steps are the same.
            args.Append($"Eldeza.ModelsRepository.Cloning.InstanceValuesToClone instanceValuesToClone = {instanceValuesToClone} ");
            args.Append($"Eldeza.ModelsRepository.Cloning.ICloningSession cloningSession = {cloningSession} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", method, args.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                __item0.CloneInstanceValues(instanceValuesToClone, cloningSession);
                sw.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", (object)method, (object)sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (object)method, (object)ex);
                throw;
            }
        }
    }
}
