/*
 * Wraps another IConcurrentInformationToRouteTraceProvider and forwards every interface call to it
 * unchanged, adding log entries around each call. Each method builds a fixed qualified method name
 * and a text of its parameters, logs the call at Debug, times the inner call with a Stopwatch,
 * then logs the result and the elapsed milliseconds; if the inner call throws, the exception is
 * logged and rethrown. The two methods that return a CadTask differ: they log no return and no
 * timing, and they log exceptions at Error rather than Warning. The wrapper keeps no state of its
 * own besides the inner provider and the logger, so any rules about call order belong to the inner
 * provider.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.CadManualTraceRouting.Commands.Jig;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Interceptors;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands;

/// <summary>
/// Tells the debugger to step through these forwarding bodies instead of stopping inside them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentInformationToRouteTraceProvider : IConcurrentInformationToRouteTraceProvider
{
    /// <summary>
    /// Wrapped provider that does the real work; every value this class returns, and every
    /// exception it rethrows, comes from this instance.
    /// </summary>
    private readonly IConcurrentInformationToRouteTraceProvider __value;
    /// <summary>
    /// Receives every entry written here: one Debug line before each call, one after each
    /// successful synchronous call, and one Warning or Error line on failure.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Checks both dependencies with the guard before storing them, so the methods below use both
    /// fields without null checks of their own.
    /// </summary>
    internal CallLoggerForConcurrentInformationToRouteTraceProvider(IConcurrentInformationToRouteTraceProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        this.__value = __value;
    }

    public ConstantList<JointElementForJig> GetCompatibleJointElementsForPreviousTraceConnection()
    {
        // nameof yields only simple identifiers, so this text reads
        // "Eldeza.CadManualTraceRouting.Commands.ConcurrentInformationToRouteTraceProvider.GetCompatibleJointElementsForPreviousTraceConnection".
        // It names the implementation type, not this wrapper, and every method below builds its
        // name the same way.
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(GetCompatibleJointElementsForPreviousTraceConnection)}";
        // Nothing is appended because the method has no parameters, so {Arguments} in the next
        // entry renders as empty text.
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Started after the "is called" entry, so the reported time covers the inner call and not
        // the argument formatting or the logging.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __value.GetCompatibleJointElementsForPreviousTraceConnection();
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number and drops fractions, so a call that takes 0.8
            // ms is logged as 0. The result is handed to the logger as a template value, and the
            // logger decides how to render it.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return (result);
        }
        catch (Exception ex)
        {
            // Every exception type is caught, logged once at Warning with the method name, and
            // then passed on.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // see exactly what the inner provider raised.
            throw;
        }
    }

    public ConstantList<JointElementForJig> GetCompatibleJointElementsForConnection(ConnectionForJointElement connectionForJointElement)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(GetCompatibleJointElementsForConnection)}";
        var arguments = new StringBuilder();
        // Interpolation calls the argument's ToString and renders null as empty text; each
        // fragment ends with a space so that several parameters stay apart in one string.
        arguments.Append($"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement {nameof(connectionForJointElement)} = {connectionForJointElement} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The argument is passed on as received; the wrapper never alters or validates it.
            var result = __value.GetCompatibleJointElementsForConnection(connectionForJointElement);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return (result);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public ConnectionForJointElement GetConnectionForJointElement()
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(GetConnectionForJointElement)}";
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The returned connection goes back to the caller unchanged after it has been logged.
            var result = __value.GetConnectionForJointElement();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return (result);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Follows the same pattern as the getters above: no arguments, one timed call, and the result
    /// logged before it is returned.
    /// </summary>
    public TraceConnectionPointParameters GetPreviousTraceConnectionPoint()
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(GetPreviousTraceConnectionPoint)}";
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __value.GetPreviousTraceConnectionPoint();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return (result);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public TraceConnectionPointParameters GetEndTraceConnectionPoint()
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(GetEndTraceConnectionPoint)}";
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __value.GetEndTraceConnectionPoint();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return (result);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The out value is passed straight through from the inner call, and only the bool result is
    /// logged, so the position itself never appears in the log.
    /// </summary>
    public bool TryGetEndTracePosition(out Position3D endTracePosition)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(TryGetEndTracePosition)}";
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // If the inner call throws, the method leaves through the catch and the caller gets no
            // out value.
            var result = __value.TryGetEndTracePosition(out endTracePosition);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return (result);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Returns a ModelId even though the matching setter below takes a ProductId; the wrapper
    /// simply passes on both types as the interface declares them.
    /// </summary>
    public ModelId GetTraceIdToInsert()
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(GetTraceIdToInsert)}";
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __value.GetTraceIdToInsert();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return (result);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The attribute is repeated from the interface so that nullable analysis at call sites tells
    /// callers the description may be null when the method returns false.
    /// </summary>
    public bool TryGetTraceToInsert([MaybeNullWhen(false)] out TraceProductDescription traceToInsertDescription)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(TryGetTraceToInsert)}";
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // As with TryGetEndTracePosition, only the bool is logged and the description stays
            // out of the log.
            var result = __value.TryGetTraceToInsert(out traceToInsertDescription);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return (result);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public TraceAxisKind GetTraceAxisKind()
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(GetTraceAxisKind)}";
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __value.GetTraceAxisKind();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return (result);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The nullable instance id is interpolated as written, so a null id leaves nothing after
    /// "instanceId = ". For example, the text reads "…ProductInstanceId? instanceId =
    /// Prisarix.Common.ValueObjects.Common.Position3D connectionPosition = &lt;position&gt; ".
    /// </summary>
    public CadTask SetPreviousTraceConnectionPointAsync(ProductInstanceId? instanceId, Position3D connectionPosition)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(SetPreviousTraceConnectionPointAsync)}";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId? {nameof(instanceId)} = {instanceId} ");
        arguments.Append($"Prisarix.Common.ValueObjects.Common.Position3D {nameof(connectionPosition)} = {connectionPosition} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // This stopwatch is started, but no entry below reads it, so the log holds no timing for
        // this method.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The try covers only the call that produces the CadTask; nothing here awaits or
            // observes the task, so its completion and any later outcome are not logged.
            var result = __value.SetPreviousTraceConnectionPointAsync(instanceId, connectionPosition);
            return (result);
        }
        catch (Exception ex)
        {
            // Logged at Error here, while the synchronous methods log at Warning, so a failure to
            // start one of the two asynchronous setters shows at a higher level.
            _logger.Error("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Void methods log "returns" with only the elapsed time, because there is no value to report.
    /// </summary>
    public void SetPreviousTraceConnectionPoint(TraceConnectionPointParameters traceConnectionPoint)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(SetPreviousTraceConnectionPoint)}";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters {nameof(traceConnectionPoint)} = {traceConnectionPoint} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The parameters object is passed on as given; if the inner provider keeps it, a later
            // GetPreviousTraceConnectionPoint reads from that stored state, not from this wrapper.
            __value.SetPreviousTraceConnectionPoint(traceConnectionPoint);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// This method has three parameters and so appends three fragments, in declaration order; both
    /// positions come from their ToString.
    /// </summary>
    public CadTask SetEndTraceConnectionPointAsync(ProductInstanceId? instanceId, Position3D connectionPosition, Position3D alternativeConnectionPosition)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(SetEndTraceConnectionPointAsync)}";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId? {nameof(instanceId)} = {instanceId} ");
        arguments.Append($"Prisarix.Common.ValueObjects.Common.Position3D {nameof(connectionPosition)} = {connectionPosition} ");
        arguments.Append($"Prisarix.Common.ValueObjects.Common.Position3D {nameof(alternativeConnectionPosition)} = {alternativeConnectionPosition} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Like SetPreviousTraceConnectionPointAsync, this returns the inner task at once with
            // no completion entry and no timing entry.
            var result = __value.SetEndTraceConnectionPointAsync(instanceId, connectionPosition, alternativeConnectionPosition);
            return (result);
        }
        catch (Exception ex)
        {
            _logger.Error("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The ProductId is formatted into the argument text before the call, whatever level the logger
    /// is set to.
    /// </summary>
    public void SetTraceIdToInsert(ProductId traceId)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(SetTraceIdToInsert)}";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId {nameof(traceId)} = {traceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __value.SetTraceIdToInsert(traceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The axis kind is an argument rendered through its ToString; for an enum that gives the
    /// member name, or the number if no member matches.
    /// </summary>
    public void SetTraceAxisKind(TraceAxisKind traceAxisKind)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(SetTraceAxisKind)}";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisKind {nameof(traceAxisKind)} = {traceAxisKind} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __value.SetTraceAxisKind(traceAxisKind);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The filter is formatted through its own ToString, and a null filter leaves the value empty.
    /// </summary>
    public void SetProductFilter(IRoutedProductFilter productFilter)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(SetProductFilter)}";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.JointElementsSelectionProfile.Data.IRoutedProductFilter {nameof(productFilter)} = {productFilter} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __value.SetProductFilter(productFilter);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Forwarded like the other void methods; whatever state the reset clears lives in the inner
    /// provider, since this wrapper holds none.
    /// </summary>
    public void Reset()
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(CadManualTraceRouting)}.{nameof(Commands)}.{nameof(ConcurrentInformationToRouteTraceProvider)}.{nameof(Reset)}";
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Only an exception raised here is logged as a Warning before it propagates to the
            // caller.
            __value.Reset();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
