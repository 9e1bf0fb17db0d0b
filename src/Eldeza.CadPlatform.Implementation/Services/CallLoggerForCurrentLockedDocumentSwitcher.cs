/*
 * Logs calls to an ICurrentLockedDocumentSwitcher and forwards them to a wrapped instance of the
 * same interface. WorkWithAndLock writes a debug entry with its arguments, times the inner call,
 * and logs the returned cookie with the elapsed milliseconds before returning it. If the inner
 * call throws, a warning with the exception is logged and the exception is rethrown. Callers
 * receive exactly what the wrapped switcher returns.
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
    using System.Linq;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Text;
    using Eldeza.Core.Container;
    using Prisarix.CadInterop.Services;
    using Prisarix.CadInterop.Objects.Primitives;
    using Prisarix.Common.Logging;
    using Eldeza.CadPlatform.Cookies;
    using Eldeza.CadPlatform.Services;
    using Eldeza.Interceptors;


    /// <summary>
    /// Represents a log writer for <see cref="CurrentLockedDocumentSwitcher"/>
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForCurrentLockedDocumentSwitcher : global::Eldeza.CadPlatform.Services.ICurrentLockedDocumentSwitcher
    {
        /// <summary>
        /// The wrapped switcher that receives every call; it is set once by the constructor after
        /// the null checks.
        /// </summary>
        private readonly global::Eldeza.CadPlatform.Services.ICurrentLockedDocumentSwitcher __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;


        internal CallLoggerForCurrentLockedDocumentSwitcher(global::Eldeza.CadPlatform.Services.ICurrentLockedDocumentSwitcher @__value, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(@__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = @__value;
        }


        public global::Eldeza.CadPlatform.Cookies.CurrentLockedDocumentCookie WorkWithAndLock(global::Prisarix.CadInterop.Services.CurrentDocumentSwitcher currentDocumentSwitcher, global::Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document)
        {
            const string __methodName = "Eldeza.CadPlatform.Implementation.Services.CurrentLockedDocumentSwitcher.WorkWithAndLock";
            StringBuilder __arguments = new StringBuilder();
            // The switcher argument is written as fixed text rather than formatted. The document
            // on the next line is formatted through string interpolation, which uses its ToString.
            __arguments.Append("Prisarix.CadInterop.Services.CurrentDocumentSwitcher currentDocumentSwitcher = RefLike type without ToString() method ");
            __arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // Timing starts after the entry log, so the measured time covers only the inner call.
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                global::Eldeza.CadPlatform.Cookies.CurrentLockedDocumentCookie __result = @__item0.WorkWithAndLock(currentDocumentSwitcher, document);
                __stopwatch.Stop();
                // The cookie is logged as a structured value before it is returned, so this log
                // entry is written before the caller receives the cookie.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // A bare throw keeps the original stack trace.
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
