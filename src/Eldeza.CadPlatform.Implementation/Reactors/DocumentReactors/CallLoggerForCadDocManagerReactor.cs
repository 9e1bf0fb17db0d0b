/*
 * Wraps a document-manager reactor so that each of its eight callbacks is logged. On entry it
 * writes the arguments at Debug level, then forwards the call to the target's Prisarix
 * IDocManagerReactor implementation. On return it logs the elapsed milliseconds. If the target
 * throws, the exception is logged at Warning level and rethrown unchanged, so callers see the same
 * failure as they would without the wrapper. The constructor receives the target as a plain object
 * and casts it once to each of the three interfaces this class implements.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform.Reactors.DocumentReactors;
using Eldeza.Container;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these wrapper bodies. Stepping into a callback
/// therefore goes past the logging code instead of stopping in it.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForCadDocManagerReactor : ICadDocManagerReactor,
    Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactor, IApplicationReactor
{
    private readonly IApplicationReactor _applicationReactor;

    private readonly ICadDocManagerReactor _cadDocManagerReactor;

    /// <summary>
    /// Every forwarding method below calls through this reference. It refers to the same object as
    /// the other two reactor fields, because all three are cast from one target.
    /// </summary>
    private readonly Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactor _docManagerReactor;

    private readonly ILogger _logger;

    /// <summary>
    /// target must implement IApplicationReactor, ICadDocManagerReactor and the Prisarix
    /// IDocManagerReactor. If it does not, one of the casts below throws InvalidCastException
    /// during construction.
    /// </summary>
    internal CallLoggerForCadDocManagerReactor(object target, ILogger logger)
    {
        // Casting null to an interface does not throw; it just yields null. Without this check, a
        // null target would pass the casts and fail only at the first callback, so the check moves
        // that failure to construction.
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _applicationReactor = (IApplicationReactor)target;
        _cadDocManagerReactor = (ICadDocManagerReactor)target;
        _docManagerReactor = (Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactor)target;
    }

    public void DocumentCreated(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
        // The logged method name is fixed text, not read by reflection. Renaming the target type
        // or its methods leaves the logs showing this string.
        const string methodName =
            "Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors.CadDocManagerReactor.DocumentCreated";
        var arguments = new StringBuilder();
        // cadEnvironment is never formatted. This fixed description is logged in place of its
        // value.
        arguments.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        // Each part ends with a space, so all parameters are logged on one line separated by
        // spaces. The cookie is formatted through its ToString, and a null reference interpolates
        // as empty text.
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
        // The argument string is built before this call, whatever level the logger is set to.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The stopwatch starts after the entry log, so the reported time covers only the forwarded
        // call.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _docManagerReactor.DocumentCreated(cadEnvironment, document);
            // The stopwatch is stopped only on normal return, so a throwing call logs no elapsed
            // time.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the same exception object with its original stack trace. The
            // wrapper adds a log entry but does not change what the caller catches.
            throw;
        }
    }

    public void DocumentToBeDestroyed(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
        const string methodName =
            "Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors.CadDocManagerReactor.DocumentToBeDestroyed";
        var arguments = new StringBuilder();
        arguments.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _docManagerReactor.DocumentToBeDestroyed(cadEnvironment, document);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// This callback receives a file name instead of a document cookie, and the name is logged as
    /// plain text.
    /// </summary>
    public void DocumentDestroyed(CadEnvironment cadEnvironment, string fileName)
    {
        const string methodName =
            "Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors.CadDocManagerReactor.DocumentDestroyed";
        var arguments = new StringBuilder();
        arguments.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        arguments.Append($"string fileName = {fileName} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _docManagerReactor.DocumentDestroyed(cadEnvironment, fileName);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Every parameter except cadEnvironment is logged by value: the controller through its
    /// ToString, the three lock modes, and the command name.
    /// </summary>
    public void DocumentLockModeChanged(CadEnvironment cadEnvironment, IDocManagerReactorController reactorController,
        CadDocumentCookie document, DocLockMode myPreviousMode, DocLockMode myCurrentMode, DocLockMode currentMode,
        string commandName)
    {
        const string methodName =
            "Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors.CadDocManagerReactor.DocumentLockModeChanged";
        var arguments = new StringBuilder();
        arguments.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        arguments.Append(
            $"Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactorController reactorController = {reactorController} ");
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.DocLockMode myPreviousMode = {myPreviousMode} ");
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.DocLockMode myCurrentMode = {myCurrentMode} ");
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.DocLockMode currentMode = {currentMode} ");
        arguments.Append($"string commandName = {commandName} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // All seven arguments are passed through unchanged and in the same order. If the
            // target is ExecutingDocumentCommandsAggregator, it uses only document and commandName
            // from these.
            _docManagerReactor.DocumentLockModeChanged(cadEnvironment, reactorController, document, myPreviousMode,
                myCurrentMode, currentMode, commandName);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public void DocumentToBeActivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivating)
    {
        const string methodName =
            "Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors.CadDocManagerReactor.DocumentToBeActivated";
        var arguments = new StringBuilder();
        arguments.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        arguments.Append(
            $"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentActivating = {documentActivating} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _docManagerReactor.DocumentToBeActivated(cadEnvironment, documentActivating);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public void DocumentToBeDeactivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivated)
    {
        const string methodName =
            "Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors.CadDocManagerReactor.DocumentToBeDeactivated";
        var arguments = new StringBuilder();
        arguments.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        // The log text uses the parameter name documentActivated as it stands, so deactivation
        // entries carry that name.
        arguments.Append(
            $"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentActivated = {documentActivated} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _docManagerReactor.DocumentToBeDeactivated(cadEnvironment, documentActivated);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public void DocumentActivationModified(CadEnvironment cadEnvironment, bool activation)
    {
        const string methodName =
            "Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors.CadDocManagerReactor.DocumentActivationModified";
        var arguments = new StringBuilder();
        arguments.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        // The bool is formatted by bool.ToString, so it shows as True or False.
        arguments.Append($"bool activation = {activation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _docManagerReactor.DocumentActivationModified(cadEnvironment, activation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public void DocumentActivated(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
        const string methodName =
            "Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors.CadDocManagerReactor.DocumentActivated";
        var arguments = new StringBuilder();
        arguments.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The last callback follows the same log, forward, time and rethrow pattern as the
            // others.
            _docManagerReactor.DocumentActivated(cadEnvironment, document);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
