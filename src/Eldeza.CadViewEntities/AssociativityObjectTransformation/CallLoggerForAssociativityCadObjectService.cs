/*
 * Wraps an IAssociativityCadObjectService and passes every call to it unchanged. Before the call
 * it writes a Debug entry with the method name and argument text, and after the call returns it
 * writes one with the elapsed milliseconds. Each method follows the same order: build the argument
 * text, log the call, start a Stopwatch, call the wrapped service, stop the timer, then log the
 * return. A thrown exception is logged as a Warning and rethrown, so callers see the same
 * exception the wrapped service threw. Besides the wrapped service and the logger the proxy keeps
 * no state, so it adds no ordering rules of its own.
 */
#nullable enable
#nullable enable
#nullable enable
#nullable enable
#nullable disable

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

/// <summary>
/// Logging proxy: each call is logged with its arguments and elapsed time, and exceptions are
/// logged and then rethrown unchanged.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForAssociativityCadObjectService : IAssociativityCadObjectService {
    /// <summary>
    /// The service every call is forwarded to; it is set once in the constructor and never
    /// replaced.
    /// </summary>
    private readonly IAssociativityCadObjectService _value;

    private readonly ILogger _logger;

    internal CallLoggerForAssociativityCadObjectService(IAssociativityCadObjectService __value, ILogger logger) {
        // Both checks run before either field is assigned.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _value = __value;
    }

    /// <summary>
    /// The selection set is logged through its ToString.
    /// </summary>
    public void OpenSession(SelectedObjectIdsCollection selectionSet) {
        // The constant names the wrapped service's method rather than this proxy, so log entries
        // read as calls to that service.
        const string MethodName = "Eldeza.CadViewEntities.AssociativityObjectTransformation.AssociativityCadObjectService.OpenSession";

        var arguments = new StringBuilder();
        // Interpolating typeof gives the type's full name, and a null selection set interpolates
        // as an empty string. The trailing space keeps consecutive arguments apart.
        arguments.Append($"{typeof(SelectedObjectIdsCollection)} selectionSet = {selectionSet} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        // The timer starts after the call entry is written, so that logging is not counted in the
        // elapsed time.
        var timer = Stopwatch.StartNew();
        try {
            _value.OpenSession(selectionSet);
            // Stopping before the return entry keeps that entry's cost out of the measured time.
            timer.Stop();

            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, timer.ElapsedMilliseconds);
        } catch (Exception exception) {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            // A bare throw keeps the original stack trace; throwing the caught variable would
            // reset it to this line.
            throw;
        }
    }

    /// <summary>
    /// Ref-like arguments cannot be boxed into the log, so only fixed text is written in their
    /// place.
    /// </summary>
    public void OpenSessionIfNeed(SelectionSetObjectIdsProvider selectionSetObjectIdsProvider) {
        const string MethodName = "Eldeza.CadViewEntities.AssociativityObjectTransformation.AssociativityCadObjectService.OpenSessionIfNeed";

        var arguments = new StringBuilder();
        arguments.Append("Eldeza.CadViewEntities.SelectionSetObjectIdsProvider selectionSetObjectIdsProvider = RefLike type without ToString() method ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        var timer = Stopwatch.StartNew();
        try {
            _value.OpenSessionIfNeed(selectionSetObjectIdsProvider);
            timer.Stop();

            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, timer.ElapsedMilliseconds);
        } catch (Exception exception) {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The returned session is logged as the return value.
    /// </summary>
    public IAssociativityTransformObjectSession GetSession() {
        const string MethodName = "Eldeza.CadViewEntities.AssociativityObjectTransformation.AssociativityCadObjectService.GetSession";

        // With no parameters the builder stays empty, so the call entry carries an empty argument
        // string.
        var arguments = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        var timer = Stopwatch.StartNew();
        try {
            IAssociativityTransformObjectSession result = _value.GetSession();
            timer.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, timer.ElapsedMilliseconds);
            return result;
        } catch (Exception exception) {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Timing stops only after a successful call; on an exception no elapsed time is logged.
    /// </summary>
    public void CloseSession(OpenCadObjectService openService) {
        const string MethodName = "Eldeza.CadViewEntities.AssociativityObjectTransformation.AssociativityCadObjectService.CloseSession";

        var arguments = new StringBuilder();
        arguments.Append("Prisarix.CadInterop.Services.OpenCadObjectService openService = RefLike type without ToString() method ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        var timer = Stopwatch.StartNew();
        try {
            _value.CloseSession(openService);
            timer.Stop();

            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, timer.ElapsedMilliseconds);
        } catch (Exception exception) {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }
}
