/*
 * Adds logging to the shell-normals geometry debug decorator. Decorate passes its four arguments
 * to the wrapped decorator and returns that result as is. A debug entry with the arguments comes
 * before the call, and a debug entry with the result and elapsed milliseconds comes after it. If
 * the call throws, a warning with the exception is logged and the exception is rethrown.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewEntities.DebugDrawing;

[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentGiViewportGeometryDebugDecoratorShellNormals
    : IConcurrentGiViewportGeometryDebugDecorator
{
    private readonly IConcurrentGiViewportGeometryDebugDecorator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentGiViewportGeometryDebugDecoratorShellNormals(
        IConcurrentGiViewportGeometryDebugDecorator __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }

    public IGiViewportGeometry Decorate(
        IGiViewportGeometry viewportGeometry,
        IGiViewport viewport,
        IGiSubEntityTraits subEntityTraits,
        IViewRepresentation viewRepresentation)
    {
        // The literal name points at the normals decorator, so log filtering by name separates it
        // from other decorators.
        var __methodName =
            "Eldeza.CadViewEntities.DebugDrawing.ConcurrentGiViewportGeometryDebugDecoratorShellNormals.Decorate";
        #region ARGUMENTS INITIALIZATION

        StringBuilder __callBuilder = new StringBuilder();
        // Each argument shows up in the log only as its ToString output.
        __callBuilder.Append($"Eldeza.CadViewEntities.IGiViewportGeometry viewportGeometry = {viewportGeometry} ");
        __callBuilder.Append($"Eldeza.CadViewEntities.IGiViewport viewport = {viewport} ");
        __callBuilder.Append($"Eldeza.CadViewEntities.IGiSubEntityTraits subEntityTraits = {subEntityTraits} ");
        __callBuilder.Append($"Eldeza.CadViewEntities.IViewRepresentation viewRepresentation = {viewRepresentation} ");

        #endregion

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callBuilder.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            // The result is not inspected or altered before it is logged and returned.
            IGiViewportGeometry __returnValue =
                __item0.Decorate(viewportGeometry, viewport, subEntityTraits, viewRepresentation);
            __stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                __methodName,
                __returnValue,
                __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __exception)
        {
            // Rethrowing with a bare throw keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }
}
