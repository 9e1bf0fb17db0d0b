/*
 * Logs and times every document-manager notification sent to an
 * InputPointFilterSubscriptionApplier, then passes it on unchanged. Each method builds one line of
 * argument text and writes a debug entry with the target method name and that text. It then
 * forwards the call through the wrapped object's IDocManagerReactor interface while a stopwatch
 * runs, and logs the elapsed milliseconds. If the forwarded call throws, a warning with the
 * exception is logged and the same exception is rethrown, so callers see the same outcome as a
 * direct call, with log entries added.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForInputPointFilterSubscriptionApplier :
IInputPointFilterDocumentReactor {
    internal CallLoggerForInputPointFilterSubscriptionApplier(
    object __value,
    ILogger logger) {
        // Construction needs both a wrapped object and a logger; null for either throws before any
        // cast is attempted.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // All three casts apply to the one wrapped object, so it has to implement the application
        // reactor, document-manager reactor and input-point-filter reactor interfaces together. If
        // any one is missing, construction throws InvalidCastException.
        __item0 = (IApplicationReactor)__value;
        __item1 = (IDocManagerReactor)__value;
        __item2 = (IInputPointFilterDocumentReactor)__value;
    }

    readonly IApplicationReactor __item0;
    /// <summary>
    /// Every method below forwards through this document-manager view of the wrapped object.
    /// </summary>
    readonly IDocManagerReactor __item1;
    readonly IInputPointFilterDocumentReactor __item2;
    readonly ILogger _logger;

    public void DocumentCreated(
    Prisarix.CadInterop.CadEnvironment cadEnvironment,
    CadDocumentCookie document) {
        const string __functionName = "Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters.InputPointFilterSubscriptionApplier.DocumentCreated";
        // Argument text is assembled before the logger is called, so the formatting work is done
        // even when debug output is off.
        StringBuilder __builder = new StringBuilder();
        __builder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        // Interpolation calls the cookie's ToString. This runs outside the try block, so an
        // exception from it skips both the forwarded call and the warning entry.
        __builder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            __functionName,
            __builder.ToString());
        // The stopwatch starts after the entry log, so the reported time covers only the forwarded
        // call and not the argument formatting.
        Stopwatch __watcher = Stopwatch.StartNew();
        try {
            __item1.DocumentCreated(cadEnvironment, document);
            __watcher.Stop();
            // ElapsedMilliseconds is a whole count that truncates: a call taking 2.9 ms is logged
            // as 2, and one under a millisecond as 0.
            _logger.Debug(
                "{MethodName} returns for {ElapsedTime} ms",
                __functionName,
                __watcher.ElapsedMilliseconds);
        } catch (Exception __exception) {
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                __functionName,
                __exception);
            // A bare throw rethrows the original exception with its stack trace intact, so logging
            // never changes or hides a failure.
            throw;

        }

    }

    public void DocumentToBeDestroyed(
    Prisarix.CadInterop.CadEnvironment cadEnvironment,
    CadDocumentCookie document) {
        // The name string is fixed per method, so the log names the wrapped class's method even
        // though the call passes through this wrapper.
        const string __functionName = "Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters.InputPointFilterSubscriptionApplier.DocumentToBeDestroyed";
        StringBuilder __builder = new StringBuilder();
        __builder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        __builder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            __functionName,
            __builder.ToString());
        Stopwatch __watcher = Stopwatch.StartNew();
        try {
            __item1.DocumentToBeDestroyed(cadEnvironment, document);
            __watcher.Stop();
            // If the forwarded call throws, this line is never reached and no duration is logged;
            // only the warning entry records the failure.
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

    public void DocumentDestroyed(
    Prisarix.CadInterop.CadEnvironment cadEnvironment,
    string fileName) {
        const string __functionName = "Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters.InputPointFilterSubscriptionApplier.DocumentDestroyed";
        StringBuilder __builder = new StringBuilder();
        __builder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        // A null file name interpolates as empty text, so the entry shows fileName = with nothing
        // after it instead of failing.
        __builder.Append($"string fileName = {fileName} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            __functionName,
            __builder.ToString());
        Stopwatch __watcher = Stopwatch.StartNew();
        try {
            // Only the file name is logged and forwarded here because this notification carries no
            // document cookie.
            __item1.DocumentDestroyed(cadEnvironment, fileName);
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

    public void DocumentLockModeChanged(
    Prisarix.CadInterop.CadEnvironment cadEnvironment,
    IDocManagerReactorController reactorController,
    CadDocumentCookie document,
    DocLockMode myPreviousMode,
    DocLockMode myCurrentMode,
    DocLockMode currentMode,
    string commandName) {
        const string __functionName = "Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters.InputPointFilterSubscriptionApplier.DocumentLockModeChanged";
        StringBuilder __builder = new StringBuilder();
        // Seven arguments are appended in parameter order, each after its type and parameter name,
        // separated by single spaces. The entry therefore lists all three lock modes side by side
        // with the command name.
        __builder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        // The controller is interpolated through its ToString, so unless its type overrides that
        // method the entry shows only the type name. A null controller shows as empty text.
        __builder.Append($"Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactorController reactorController = {reactorController} ");
        __builder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
        __builder.Append($"Prisarix.CadInterop.Objects.Primitives.DocLockMode myPreviousMode = {myPreviousMode} ");
        __builder.Append($"Prisarix.CadInterop.Objects.Primitives.DocLockMode myCurrentMode = {myCurrentMode} ");
        __builder.Append($"Prisarix.CadInterop.Objects.Primitives.DocLockMode currentMode = {currentMode} ");
        __builder.Append($"string commandName = {commandName} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            __functionName,
            __builder.ToString());
        Stopwatch __watcher = Stopwatch.StartNew();
        try {
            // All seven arguments, including the controller, reach the wrapped object unchanged,
            // so its handling of lock-mode transitions is unaffected by logging.
            __item1.DocumentLockModeChanged(cadEnvironment, reactorController, document, myPreviousMode, myCurrentMode, currentMode, commandName);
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

    public void DocumentToBeActivated(
    Prisarix.CadInterop.CadEnvironment cadEnvironment,
    CadDocumentCookie documentActivating) {
        const string __functionName = "Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters.InputPointFilterSubscriptionApplier.DocumentToBeActivated";
        StringBuilder __builder = new StringBuilder();
        __builder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        __builder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentActivating = {documentActivating} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            __functionName,
            __builder.ToString());
        Stopwatch __watcher = Stopwatch.StartNew();
        try {
            // documentActivating is forwarded in the same parameter position, so the wrapped
            // applier receives the document about to become active.
            __item1.DocumentToBeActivated(cadEnvironment, documentActivating);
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

    public void DocumentToBeDeactivated(
    Prisarix.CadInterop.CadEnvironment cadEnvironment,
    CadDocumentCookie documentActivated) {
        const string __functionName = "Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters.InputPointFilterSubscriptionApplier.DocumentToBeDeactivated";
        StringBuilder __builder = new StringBuilder();
        __builder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        // Despite its name, documentActivated is the cookie passed to the deactivation
        // notification, and it is logged and forwarded exactly as given.
        __builder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentActivated = {documentActivated} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            __functionName,
            __builder.ToString());
        Stopwatch __watcher = Stopwatch.StartNew();
        try {
            __item1.DocumentToBeDeactivated(cadEnvironment, documentActivated);
            __watcher.Stop();
            _logger.Debug(
                "{MethodName} returns for {ElapsedTime} ms",
                __functionName,
                __watcher.ElapsedMilliseconds);
        } catch (Exception __exception) {
            // Failures are logged at warning level with the exception object as its own template
            // argument, while normal entry and exit stay at debug level.
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                __functionName,
                __exception);
            throw;

        }

    }

    public void DocumentActivationModified(
    Prisarix.CadInterop.CadEnvironment cadEnvironment,
    bool activation) {
        const string __functionName = "Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters.InputPointFilterSubscriptionApplier.DocumentActivationModified";
        StringBuilder __builder = new StringBuilder();
        __builder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        // A bool interpolates as True or False, so a call with activation set to false logs
        // activation = False.
        __builder.Append($"bool activation = {activation} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            __functionName,
            __builder.ToString());
        Stopwatch __watcher = Stopwatch.StartNew();
        try {
            __item1.DocumentActivationModified(cadEnvironment, activation);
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

    public void DocumentActivated(
    Prisarix.CadInterop.CadEnvironment cadEnvironment,
    CadDocumentCookie document) {
        const string __functionName = "Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters.InputPointFilterSubscriptionApplier.DocumentActivated";
        StringBuilder __builder = new StringBuilder();
        __builder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        __builder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            __functionName,
            __builder.ToString());
        Stopwatch __watcher = Stopwatch.StartNew();
        try {
            // The document that became active is logged and forwarded as received, so whatever the
            // wrapped applier does with it is unchanged.
            __item1.DocumentActivated(cadEnvironment, document);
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
