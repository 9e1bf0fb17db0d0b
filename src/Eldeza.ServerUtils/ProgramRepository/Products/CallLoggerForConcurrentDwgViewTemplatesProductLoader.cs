/*
 * Wraps a repository loader and forwards LoadData and RepositoryName to it, logging each call.
 * Entry and result go to Debug with elapsed milliseconds, and exceptions go to Warning before
 * being rethrown unchanged. Log entries name ConcurrentDwgViewTemplatesProductLoader, not this
 * class.
 */
namespace Eldeza.ServerUtils.ProgramRepository.Products
{
    using System;
    using System.Text;
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using Eldeza.Interceptors;
    using Eldeza.ServerUtils.ProgramRepository.Families;
    using Prisarix.Common.Logging;

    /// <summary>
    /// Represents call logging interceptor type for IConcurrentDwgViewTemplatesProductLoader
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentDwgViewTemplatesProductLoader : IConcurrentRepositoryLoader
    {
        private readonly IConcurrentRepositoryLoader _repositoryLoader;
        private readonly ILogger _logger;

        /// <summary>
        /// Accepts the loader interface directly, so no cast is needed. Both arguments go through
        /// null guards before assignment.
        /// </summary>
        internal CallLoggerForConcurrentDwgViewTemplatesProductLoader(IConcurrentRepositoryLoader __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<IConcurrentRepositoryLoader>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            _logger = logger;
            _repositoryLoader = __value;
        }

        /// <summary>
        /// Returns whatever LoadedData the wrapped loader produces, without inspecting or copying
        /// it in this method.
        /// </summary>
        public LoadedData LoadData(string repositoryPath)
        {
            const string methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentDwgViewTemplatesProductLoader.LoadData";
            var arguments = new StringBuilder();
            // A null repositoryPath interpolates as empty text, leaving "string repositoryPath = "
            // with just the trailing space.
            arguments.Append($"string repositoryPath = {repositoryPath} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // Timing covers only the forwarded LoadData call, not the logging around it.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var loadedData = _repositoryLoader.LoadData(repositoryPath);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, loadedData, stopwatch.ElapsedMilliseconds);
                return loadedData;
            }
            catch (Exception exception)
            {
                // This path records no elapsed time. The bare throw preserves the original stack
                // trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public string RepositoryName
        {
            get
            {
                // Uses the CLR getter name, so reading RepositoryName is logged like a method call
                // with empty arguments.
                const string methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentDwgViewTemplatesProductLoader.get_RepositoryName";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var repositoryName = _repositoryLoader.RepositoryName;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, repositoryName, stopwatch.ElapsedMilliseconds);
                    return repositoryName;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
