/*
 * Wraps an IDisposable so that its disposal is logged. A debug entry is written before the call,
 * another with the elapsed milliseconds after a normal return, and a warning with the exception if
 * Dispose throws, after which the exception is rethrown unchanged. The wrapped object and the
 * logger are set once at construction, and both must be non-null.
 */
#nullable enable
#pragma warning disable CS0169
#pragma warning disable CS1591
#pragma warning disable CS1573
#pragma warning disable CS0108
#pragma warning disable CS1711
#pragma warning disable CS1573
#pragma warning disable CS1572
#pragma warning disable CS0169
#pragma warning disable CS8032
namespace Eldeza.CadPlatform.Implementation.Services
{
    using System;
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Text;
    using Eldeza.Core.Container;
    using Prisarix.Common.Logging;
    using Eldeza.Interceptors;


    /// <summary>
    /// Represents a log writer for <see cref="ConcurrentInputManagerDecoratorResolver"/>
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentInputManagerDecoratorResolver : global::System.IDisposable
    {
        /// <summary>
        /// The object whose Dispose is forwarded; it is the wrapper's only target and, being
        /// readonly, is never replaced after construction.
        /// </summary>
        private readonly global::System.IDisposable __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;


        internal CallLoggerForConcurrentInputManagerDecoratorResolver(global::System.IDisposable @__value, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(@__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = @__value;
        }


        public void Dispose()
        {
            const string __methodName = "Eldeza.CadPlatform.Implementation.Services.ConcurrentInputManagerDecoratorResolver.Dispose";
            // Dispose takes no arguments, so the builder stays empty and the Arguments placeholder
            // is logged as an empty string.
            StringBuilder __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                __item0.Dispose();
                // The stopwatch is stopped and logged only on success; when Dispose throws, no
                // elapsed time is written.
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // A bare throw keeps the original stack trace, so callers see the same exception
                // they would see without the logger.
                throw;
            }
        }
    }
}
#pragma warning restore CS8032
#pragma warning restore CS0169
#pragma warning restore CS1572
#pragma warning restore CS1573
#pragma warning restore CS0108
#pragma warning restore CS1573
#pragma warning restore CS1711
#pragma warning restore CS0108
#pragma warning restore CS1591
#pragma warning restore CS0169
#nullable restore
