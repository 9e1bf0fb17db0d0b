/*
 * Wraps another IConcurrentRepositoryLoader and passes LoadData and RepositoryName straight to it.
 * Each call writes a debug entry before it runs, and another afterwards with the result and the
 * elapsed milliseconds. If the call fails, a warning is logged and the same exception is rethrown,
 * so callers see the wrapped loader's results and errors unchanged. DebuggerStepThrough makes the
 * debugger step over this wrapper's code.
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
    /// Источник параллельных программных изделий шаблонов журнала регистрации документов.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentDocumentationRegisterTemplatesProductLoader
        : IConcurrentRepositoryLoader
    {
        /// <summary>
        /// The wrapped loader that receives every call; it is assigned once, in the constructor.
        /// </summary>
        private readonly global::Eldeza.ServerUtils.ProgramRepository.IConcurrentRepositoryLoader __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentDocumentationRegisterTemplatesProductLoader(
            global::Eldeza.ServerUtils.ProgramRepository.IConcurrentRepositoryLoader __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments are checked for null before anything is stored, so every member can
            // use both fields once construction succeeds.
            global::Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;
            __item0 = __value;
        }

                public Eldeza.ServerUtils.ProgramRepository.Families.LoadedData LoadData(string repositoryPath)
        {
            // The logged name is this fixed text naming
            // ConcurrentDocumentationRegisterTemplatesProductLoader, whatever concrete loader was
            // passed in.
            var methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentDocumentationRegisterTemplatesProductLoader.LoadData";
            global::System.Text.StringBuilder argumentsBuilder = new global::System.Text.StringBuilder();
            // Renders the argument as text: a path of "lib" gives "string repositoryPath = lib ",
            // and a null path leaves nothing after the equals sign.
            argumentsBuilder.Append($"string repositoryPath = {repositoryPath} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            // The stopwatch starts after the first log entry and stops before the second, so it
            // times only the wrapped call. ElapsedMilliseconds truncates, so a 0.7 ms call logs 0.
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
                // No elapsed time is logged on failure. The bare throw rethrows the original
                // exception with its stack trace intact.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
    

                public string RepositoryName
        {
            get
            {
                var methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentDocumentationRegisterTemplatesProductLoader.get_RepositoryName";
                global::System.Text.StringBuilder argumentsBuilder = new global::System.Text.StringBuilder();
                // No arguments are appended, so the Arguments placeholder receives an empty
                // string.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Every read of the property reaches the wrapped loader, because nothing is
                    // cached here.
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
