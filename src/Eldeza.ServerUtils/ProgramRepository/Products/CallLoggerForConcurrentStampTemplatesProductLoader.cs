/*
 * Sits in front of another IConcurrentRepositoryLoader and relays LoadData and the RepositoryName
 * getter to it without change. Around each call it logs a debug entry with the arguments, then one
 * with the returned value and the time taken. A thrown exception is logged as a warning and
 * rethrown as is, so the wrapper only adds log output. DebuggerStepThrough makes the debugger skip
 * over its code.
 */
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ServerUtils.ImportToProject;
using Eldeza.ServerUtils.ProgramRepository.Families;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.ProgramRepository.Products
{
    /// <summary>
    /// Источник параллельных программных изделий шаблонов штампов.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentStampTemplatesProductLoader
        : IConcurrentRepositoryLoader
    {
        /// <summary>
        /// Target of every forwarded call; it is set once in the constructor and never replaced.
        /// </summary>
        private readonly global::Eldeza.ServerUtils.ProgramRepository.IConcurrentRepositoryLoader __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentStampTemplatesProductLoader(
            global::Eldeza.ServerUtils.ProgramRepository.IConcurrentRepositoryLoader __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            // Nulls are rejected here before either field is assigned, so the members never work
            // with an unset logger or target.
            global::Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;
            __item0 = __value;
        }

                public Eldeza.ServerUtils.ProgramRepository.Families.LoadedData LoadData(string repositoryPath)
        {
            // The entry is tagged with this constant name of
            // ConcurrentStampTemplatesProductLoader.LoadData, regardless of the runtime type of
            // the wrapped loader.
            var methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStampTemplatesProductLoader.LoadData";
            global::System.Text.StringBuilder argumentsBuilder = new global::System.Text.StringBuilder();
            // Produces text such as "string repositoryPath = lib " for the path "lib"; a null path
            // renders as empty text.
            argumentsBuilder.Append($"string repositoryPath = {repositoryPath} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            // Timing starts only after the "is called" entry is written and stops before the
            // result is logged, so logging time is excluded. Whole milliseconds are reported, with
            // any fraction dropped.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.LoadData(repositoryPath);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(global::System.Exception __exception)
            {
                // The failure path logs no duration. The bare throw keeps the original exception
                // and its stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
    

                public string RepositoryName
        {
            get
            {
                var methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStampTemplatesProductLoader.get_RepositoryName";
                global::System.Text.StringBuilder argumentsBuilder = new global::System.Text.StringBuilder();
                // The getter has no parameters, so an empty string fills the Arguments slot.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The name is fetched from the wrapped loader on each read, and each read
                    // writes two debug entries.
                    var returnValue = __item0.RepositoryName;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch(global::System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                    throw;
                }
            }
        }
    }
}
