/*
 * Wraps another IInformationToRouteTraceProvider and passes every call through to it, logging
 * around each call. Each member first writes a text of its arguments, then logs a Debug "is
 * called" entry. It times the forwarded call and then logs the result and elapsed milliseconds, or
 * it logs the exception and rethrows it. The proxy's only state is the wrapped provider and the
 * logger, both fixed in the constructor, so any required call order or shared state comes from the
 * wrapped provider. The two methods that return CadTask log no completion entry, because their
 * tasks are handed back without being awaited.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.CadManualTraceRouting.Commands.Jig;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;
using Eldeza.Interceptors;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands;

/// <summary>
/// Forwards every call to the wrapped provider unchanged, logging the call with its arguments, then
/// the result and elapsed milliseconds, or the exception. Each method follows the same shape, so a
/// change to one should be mirrored in the others.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForInformationToRouteTraceProvider : IInformationToRouteTraceProvider
{
    /// <summary>
    /// The provider that every member forwards to. It is set once and never replaced, so each call
    /// on this proxy reaches the same wrapped instance.
    /// </summary>
    private readonly IInformationToRouteTraceProvider _value;
    /// <summary>
    /// The single sink for all entries written by the members, whether call, return or exception
    /// entries.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are required; a null value or logger throws here rather than on the first
    /// forwarded call.
    /// </summary>
    internal CallLoggerForInformationToRouteTraceProvider(IInformationToRouteTraceProvider value, ILogger logger)
    {
        // The value argument is checked before the logger, so when both are null the failure names
        // value.
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        // This runs only after both checks pass, so a constructed proxy never holds a null field.
        _logger = logger;
        _value = value;
    }

    /// <summary>
    /// Takes no arguments and returns the list from the wrapped provider as is, so callers get the
    /// same instance the wrapped provider produced.
    /// </summary>
    public ConstantList<JointElementForJig> GetCompatibleJointElementsInPriorityOrderForPreviousTraceConnection()
    {
        // The logged name uses the wrapped interface's implementation class name, not this
        // logger's name, so log searches by that name find these entries.
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.GetCompatibleJointElementsInPriorityOrderForPreviousTraceConnection";

        // Stays empty because the method takes no arguments; the Debug call still logs an empty
        // string for the Arguments placeholder so every call entry has the same shape.
        var argumentsBuilder = new StringBuilder();

        // This entry is logged outside the try block, so an exception raised while logging it is
        // neither caught nor reported as a "throws" entry.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        // The stopwatch starts after the call entry is logged, so the reported time covers only
        // the wrapped call and not the logging before it.
        var stopwatch = Stopwatch.StartNew();

        // The try block covers the forwarded call and the success entry. If logging the success
        // entry throws, the catch block logs that exception as a throw of this method, although
        // the wrapped call completed.
        try
        {
            // Forwarded with no change; any side effects come only from the wrapped provider.
            var returnValue = _value.GetCompatibleJointElementsInPriorityOrderForPreviousTraceConnection();

            // Stopped before the result is logged, so formatting the return value is not counted
            // in the elapsed time.
            stopwatch.Stop();

            // The same template is used in every value-returning method, so the ReturnValue,
            // ElapsedTime and MethodName properties line up across all entries.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            // Returned unchanged after logging.
            return returnValue;
        }
        catch (Exception exception)
        {
            // The exception is logged with destructuring and then rethrown with a bare throw,
            // which keeps the original stack trace; callers see the same exception as without the
            // logger.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            // Because of the rethrow, this method never returns after an exception, and callers
            // see only the wrapped provider's behaviour.
            throw;
        }
    }

    /// <summary>
    /// Forwards the connection unchanged and returns the wrapped provider's list.
    /// </summary>
    public ConstantList<JointElementForJig> GetCompatibleJointElementsInPriorityOrder(ConnectionForJointElement connectionForJointElement)
    {
        // The logged name has the same prefix as in the other members, so all entries from this
        // proxy share one namespace-qualified stem.
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.GetCompatibleJointElementsInPriorityOrder";

        // Built before the Debug call, so the connection's text is formatted on every call even
        // when Debug entries are not written.
        var argumentsBuilder = new StringBuilder();

        // Each argument is appended as its declared type, name and value with a trailing space, so
        // several arguments read as one space-separated line.
        argumentsBuilder.Append($"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement connectionForJointElement = {connectionForJointElement} ");

        // With a null connection, interpolation writes nothing for it, so the text ends in
        // "connectionForJointElement =" followed by two spaces.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // Receives the same reference that was formatted into the argument text above.
            var returnValue = _value.GetCompatibleJointElementsInPriorityOrder(connectionForJointElement);

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// Takes no arguments, so its Arguments value is the empty string from the unused builder.
    /// </summary>
    public ConnectionForJointElement GetConnectionForJointElement()
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.GetConnectionForJointElement";

        var argumentsBuilder = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // Whatever the wrapped provider returns, including null, is logged and then returned
            // unchanged.
            var returnValue = _value.GetConnectionForJointElement();

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// Has the same shape as GetEndTraceConnectionPoint below, differing only in the forwarded call
    /// and the logged name.
    /// </summary>
    public TraceConnectionPointParameters GetPreviousTraceConnectionPoint()
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.GetPreviousTraceConnectionPoint";

        var argumentsBuilder = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // The result is logged through the template's ReturnValue property before it is
            // returned.
            var returnValue = _value.GetPreviousTraceConnectionPoint();

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// Takes no arguments and returns the wrapped provider's connection point unchanged.
    /// </summary>
    public TraceConnectionPointParameters GetEndTraceConnectionPoint()
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.GetEndTraceConnectionPoint";

        var argumentsBuilder = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = _value.GetEndTraceConnectionPoint();

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// The out parameter is assigned only by the forwarded call. If that call throws, the method
    /// exits through the rethrow and never returns normally with the parameter unset.
    /// </summary>
    public bool TryGetEndTracePosition(out Position3D endTracePosition)
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.TryGetEndTracePosition";

        var argumentsBuilder = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // The out value is passed straight through from the wrapped provider and is not
            // logged; only the boolean result appears in the log.
            var returnValue = _value.TryGetEndTracePosition(out endTracePosition);

            stopwatch.Stop();

            // For a Try method this entry shows only True or False, with the position left out.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// Returns the wrapped provider's ModelId unchanged; the setter below takes a ProductId
    /// instead.
    /// </summary>
    public ModelId GetTraceIdToInsert()
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.GetTraceIdToInsert";

        var argumentsBuilder = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = _value.GetTraceIdToInsert();

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// The nullability attribute is repeated here so callers of the proxy get the same null-state
    /// analysis as callers of the wrapped provider.
    /// </summary>
    public bool TryGetTraceToInsert([MaybeNullWhen(false)] out TraceProductDescription traceToInsertDescription)
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.TryGetTraceToInsert";

        var argumentsBuilder = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // The out description may be null when the result is false, as the attribute on the
            // parameter states; it is forwarded without being inspected.
            var returnValue = _value.TryGetTraceToInsert(out traceToInsertDescription);

            stopwatch.Stop();

            // A False result is logged like any other result, not as a failure.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// Returns the axis kind unchanged. The enum value is passed to the logger as a template
    /// property.
    /// </summary>
    public TraceAxisKind GetTraceAxisKind()
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.GetTraceAxisKind";

        var argumentsBuilder = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = _value.GetTraceAxisKind();

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// Both arguments are formatted into one line. For a null instanceId and a position P, the text
    /// reads "...ProductInstanceId? instanceId =  ...Position3D connectionPosition = P ", with
    /// nothing between "=" and the next space.
    /// </summary>
    public CadTask SetPreviousTraceConnectionPointAsync(ProductInstanceId? instanceId, Position3D connectionPosition)
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.SetPreviousTraceConnectionPointAsync";

        var argumentsBuilder = new StringBuilder();

        // The declared type keeps its nullable marker in the text, which shows that a null
        // instanceId is an accepted input here.
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId? instanceId = {instanceId} ");
        argumentsBuilder.Append($"Prisarix.Common.ValueObjects.Common.Position3D connectionPosition = {connectionPosition} ");

        // This is the only entry written on the success path of this method, so the log shows no
        // return entry for it.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        // The stopwatch is started but its result is discarded, so no elapsed time is logged for
        // this method.
        Stopwatch.StartNew();

        try
        {
            // The returned task is handed back without being awaited, so any failure inside it is
            // not caught here; only exceptions thrown synchronously by the call reach the catch
            // block.
            var returnValue = _value.SetPreviousTraceConnectionPointAsync(instanceId, connectionPosition);

            // The task instance from the wrapped provider is returned as is, so awaiting it here
            // is the same as awaiting the wrapped provider's task.
            return returnValue;
        }
        catch (Exception exception)
        {
            // Logged at Error level, while the synchronous methods log exceptions as Warning.
            _logger.Error("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// Void, so the success path writes a "returns" entry that has an ElapsedTime property but no
    /// ReturnValue.
    /// </summary>
    public void SetPreviousTraceConnectionPoint(TraceConnectionPointParameters traceConnectionPoint)
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.SetPreviousTraceConnectionPoint";

        var argumentsBuilder = new StringBuilder();

        argumentsBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters traceConnectionPoint = {traceConnectionPoint} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // The argument is passed through, and the text logged above is formatted from the same
            // instance.
            _value.SetPreviousTraceConnectionPoint(traceConnectionPoint);

            stopwatch.Stop();

            // A void method has no return value, so only the elapsed time is logged.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// The arguments are appended in declaration order, so the logged text reads instanceId,
    /// connectionPosition and alternativeConnectionPosition, matching the call below.
    /// </summary>
    public CadTask SetEndTraceConnectionPointAsync(ProductInstanceId? instanceId, Position3D connectionPosition, Position3D alternativeConnectionPosition)
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.SetEndTraceConnectionPointAsync";

        var argumentsBuilder = new StringBuilder();

        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId? instanceId = {instanceId} ");
        argumentsBuilder.Append($"Prisarix.Common.ValueObjects.Common.Position3D connectionPosition = {connectionPosition} ");
        argumentsBuilder.Append($"Prisarix.Common.ValueObjects.Common.Position3D alternativeConnectionPosition = {alternativeConnectionPosition} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        // As in SetPreviousTraceConnectionPointAsync, the timer created here is never read.
        Stopwatch.StartNew();

        try
        {
            // All three arguments reach the wrapped provider in the same order and without change.
            var returnValue = _value.SetEndTraceConnectionPointAsync(instanceId, connectionPosition, alternativeConnectionPosition);

            return returnValue;
        }
        catch (Exception exception)
        {
            // Logged at the same level as the other asynchronous setter, and rethrown so callers
            // see the synchronous failure directly.
            _logger.Error("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// Takes a ProductId and forwards it without change.
    /// </summary>
    public void SetTraceIdToInsert(ProductId traceId)
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.SetTraceIdToInsert";

        var argumentsBuilder = new StringBuilder();

        // The id appears in the argument text through its ToString.
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductId traceId = {traceId} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            _value.SetTraceIdToInsert(traceId);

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
    /// Forwards the axis kind without change; GetTraceAxisKind above reads from the same wrapped
    /// provider.
    /// </summary>
    public void SetTraceAxisKind(TraceAxisKind traceAxisKind)
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.SetTraceAxisKind";

        var argumentsBuilder = new StringBuilder();

        // An enum value interpolates as its member name. A value with no defined member
        // interpolates as its number.
        argumentsBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisKind traceAxisKind = {traceAxisKind} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            _value.SetTraceAxisKind(traceAxisKind);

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
    /// Both collaborators are passed by reference without change; this proxy reads neither of them
    /// except to format the argument text.
    /// </summary>
    public void UpdateAllowedJointElements(IRoutedProductFilter productFilter, JointElementProductsByProfileRulePriorityComparer productsByPriorityComparer)
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.UpdateAllowedJointElements";

        var argumentsBuilder = new StringBuilder();

        // The filter and comparer are logged through their ToString, which may show only their
        // type names.
        argumentsBuilder.Append($"Eldeza.JointElementsSelectionProfile.Data.IRoutedProductFilter productFilter = {productFilter} ");

        argumentsBuilder.Append($"Eldeza.CadTraceRouting.Common.JointElementSelectionProfile.JointElementProductsByProfileRulePriorityComparer productsByPriorityComparer = {productsByPriorityComparer} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // Any change to the allowed joint elements is made inside the wrapped provider; this
            // proxy keeps none of it.
            _value.UpdateAllowedJointElements(productFilter, productsByPriorityComparer);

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
    /// Takes no arguments. Whatever state is cleared belongs to the wrapped provider, because this
    /// proxy holds none apart from its two fields.
    /// </summary>
    public void Reset()
    {
        const string methodName = "Eldeza.CadManualTraceRouting.Commands.InformationToRouteTraceProvider.Reset";

        var argumentsBuilder = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // After a successful reset the proxy still forwards to the same wrapped instance,
            // because the fields are never reassigned.
            _value.Reset();

            stopwatch.Stop();

            // The elapsed time covers only the wrapped Reset call, since the timer stops before
            // this entry is formatted.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            // A failing reset is logged and rethrown, so callers cannot tell this proxy apart from
            // the wrapped provider except by the log.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }
}
