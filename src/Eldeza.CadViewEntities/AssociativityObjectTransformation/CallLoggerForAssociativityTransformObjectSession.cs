/*
 * Wraps one session object that implements both the resettable and the plain session interface,
 * and forwards each call to it. Before the call it logs at Debug the method name and argument
 * text, and after the call it logs the result with the elapsed milliseconds. The object is held
 * twice, once per interface, and each method calls through the field of the interface that
 * declares it. A thrown exception is logged as a Warning and rethrown with its stack trace intact.
 * Calls made through the plain session interface land in explicit implementations that forward to
 * the public methods, so both paths write the same entries.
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
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

/// <summary>
/// One object serves both session interfaces; calls are sent to whichever interface declares the
/// method.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForAssociativityTransformObjectSession : IAssociativityTransformObjectResettableSession, IAssociativityTransformObjectSession {
    /// <summary>
    /// Both fields hold the same object, cast once each in the constructor.
    /// </summary>
    private readonly IAssociativityTransformObjectResettableSession _value;
    private readonly IAssociativityTransformObjectSession _value1;

    private readonly ILogger _logger;

    /// <summary>
    /// The argument is typed as object and cast twice, so it must implement both interfaces or the
    /// constructor throws InvalidCastException.
    /// </summary>
    internal CallLoggerForAssociativityTransformObjectSession(object __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        // The casts run after the null checks, so a null argument is reported by the guard; a cast
        // of null would not throw.
        _value = (IAssociativityTransformObjectResettableSession) __value;
        _value1 = (IAssociativityTransformObjectSession) __value;
    }

    /// <summary>
    /// Only the resettable interface declares this method, so the call goes through _value.
    /// </summary>
    public void ResetFakeObjects(OpenCadObjectService openService) {
        const string MethodName = "Eldeza.CadViewEntities.AssociativityObjectTransformation.AssociativityTransformObjectSession.ResetFakeObjects";

        var arguments = new StringBuilder();
        // Fixed text is logged in place of the ref-like service argument.
        arguments.Append("Prisarix.CadInterop.Services.OpenCadObjectService openService = RefLike type without ToString() method ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        // Timing covers only the forwarded call, not the logging around it.
        var timer = Stopwatch.StartNew();
        try {
            _value.ResetFakeObjects(openService);
            timer.Stop();

            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, timer.ElapsedMilliseconds);
        } catch (Exception exception) {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Position and offset are in parameters, and the logged text copies them through string
    /// interpolation.
    /// </summary>
    public bool TryTransformRealObjects(OpenCadObjectService openService, InstanceId gripOwnerId, in Position3D positionToMove, in SpaceVector offset) {
        const string MethodName = "Eldeza.CadViewEntities.AssociativityObjectTransformation.AssociativityTransformObjectSession.TryTransformRealObjects";

        var arguments = new StringBuilder();
        arguments.Append("Prisarix.CadInterop.Services.OpenCadObjectService openService = RefLike type without ToString() method ");
        arguments.Append($"{typeof(InstanceId)} gripOwnerId = {gripOwnerId} ");
        arguments.Append($"{typeof(Position3D)} positionToMove = {positionToMove} ");
        arguments.Append($"{typeof(SpaceVector)} offset = {offset} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        var timer = Stopwatch.StartNew();
        try {
            // The call goes to the wrapped object through _value1, not to this proxy, so the
            // explicit implementations below are not reentered and there is no recursion.
            var result = _value1.TryTransformRealObjects(openService, gripOwnerId, positionToMove, offset);
            timer.Stop();

            // A false result is an ordinary return: it is logged at Debug, not as a warning.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, timer.ElapsedMilliseconds);
            return result;
        } catch (Exception exception) {
            // The exception object is passed as a template argument, so the logger receives it
            // whole rather than as preformatted text.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The drawing scale is logged as well, so fake previews at different scales can be told apart
    /// in the log.
    /// </summary>
    public bool TryTransformFakeObjects(OpenCadObjectService openService, CadDatabaseCookie database, InstanceId gripOwnerId, in Position3D positionToMove, in SpaceVector offset, double dwgScale) {
        const string MethodName = "Eldeza.CadViewEntities.AssociativityObjectTransformation.AssociativityTransformObjectSession.TryTransformFakeObjects";

        var arguments = new StringBuilder();
        arguments.Append("Prisarix.CadInterop.Services.OpenCadObjectService openService = RefLike type without ToString() method ");
        arguments.Append($"{typeof(CadDatabaseCookie)} database = {database} ");
        arguments.Append($"{typeof(InstanceId)} gripOwnerId = {gripOwnerId} ");
        arguments.Append($"{typeof(Position3D)} positionToMove = {positionToMove} ");
        arguments.Append($"{typeof(SpaceVector)} offset = {offset} ");
        // Interpolating a double uses the current culture, so the scale may be written with a
        // comma as the decimal separator, for example 0.5 as "0,5".
        arguments.Append($"double dwgScale = {dwgScale} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        var timer = Stopwatch.StartNew();
        try {
            var result = _value1.TryTransformFakeObjects(openService, database, gripOwnerId, positionToMove, offset, dwgScale);
            timer.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, timer.ElapsedMilliseconds);
            return result;
        } catch (Exception exception) {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Explicit implementations pass to the public methods, so calls made through either interface
    /// are logged the same way.
    /// </summary>
    bool IAssociativityTransformObjectSession.TryTransformRealObjects(OpenCadObjectService openService, InstanceId gripOwnerId, in Position3D positionToMove, in SpaceVector offset) {
        // The in arguments are passed on without the in keyword; because they are variables, the
        // compiler still passes them by reference to the public method's in parameters.
        return TryTransformRealObjects(openService, gripOwnerId, positionToMove, offset);
    }

    /// <summary>
    /// Same forwarding as above, with the database and drawing scale passed through in their order.
    /// </summary>
    bool IAssociativityTransformObjectSession.TryTransformFakeObjects(OpenCadObjectService openService, CadDatabaseCookie database, InstanceId gripOwnerId, in Position3D positionToMove, in SpaceVector offset, double dwgScale) {
        return TryTransformFakeObjects(openService, database, gripOwnerId, positionToMove, offset, dwgScale);
    }
}
