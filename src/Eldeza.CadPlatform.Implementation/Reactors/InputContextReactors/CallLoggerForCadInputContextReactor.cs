/*
 * Wraps a CadInputContextReactor so that each quiescent-state call is logged and timed on its way
 * through. Every call writes a debug entry with the target method name and argument text, then
 * forwards to the wrapped object through its interop reactor interface. On success it logs the
 * elapsed milliseconds; on failure it writes a warning carrying the exception and rethrows it. The
 * wrapped object's own behaviour is left as it is.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForCadInputContextReactor :
ICadInputContextReactor {
    internal CallLoggerForCadInputContextReactor(
    object __value,
    ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // Both casts run on the same object, so it must implement the platform and interop
        // interfaces alike; otherwise construction fails with InvalidCastException.
        __item0 = (ICadInputContextReactor)__value;
        __item1 = (Prisarix.CadInterop.Reactors.InputContextReactors.IInputContextReactor)__value;
    }

    readonly ICadInputContextReactor __item0;
    readonly Prisarix.CadInterop.Reactors.InputContextReactors.IInputContextReactor __item1;
    readonly ILogger _logger;

    public void BeginQuiescentState(Prisarix.CadInterop.CadEnvironment cadEnvironment) {
        const string __functionName = "Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors.CadInputContextReactor.BeginQuiescentState";
        StringBuilder __builder = new StringBuilder();
        __builder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            __functionName,
            __builder.ToString());
        // Timing starts after the entry log is written, so the logged milliseconds cover only the
        // forwarded call. ElapsedMilliseconds truncates, so a call taking 0.7 ms is reported as 0.
        Stopwatch __watcher = Stopwatch.StartNew();
        try {
            __item1.BeginQuiescentState(cadEnvironment);
            __watcher.Stop();
            _logger.Debug(
                "{MethodName} returns for {ElapsedTime} ms",
                __functionName,
                __watcher.ElapsedMilliseconds);
        } catch (Exception __exception) {
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                __functionName,
                __exception);
            // A bare throw keeps the original stack trace, so callers see the listener failure as
            // if nothing sat in between.
            throw;

        }

    }

    public void EndQuiescentState(Prisarix.CadInterop.CadEnvironment cadEnvironment) {
        const string __functionName = "Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors.CadInputContextReactor.EndQuiescentState";
        StringBuilder __builder = new StringBuilder();
        __builder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            __functionName,
            __builder.ToString());
        Stopwatch __watcher = Stopwatch.StartNew();
        try {
            __item1.EndQuiescentState(cadEnvironment);
            __watcher.Stop();
            _logger.Debug(
                "{MethodName} returns for {ElapsedTime} ms",
                __functionName,
                __watcher.ElapsedMilliseconds);
        } catch (Exception __exception) {
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                __functionName,
                __exception);
            throw;

        }

    }

}
