/*
 * Adds logging to the bounding-box geometry debug decorator. Decorate forwards all four arguments
 * to the wrapped decorator and returns its geometry unchanged. Around the call it logs the
 * arguments, then either the result with the elapsed milliseconds or a warning with any exception
 * before rethrowing it.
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
internal sealed class CallLoggerForConcurrentGiViewportGeometryDebugDecoratorShellBoundingBoxes
    : IConcurrentGiViewportGeometryDebugDecorator
{
    private readonly IConcurrentGiViewportGeometryDebugDecorator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentGiViewportGeometryDebugDecoratorShellBoundingBoxes(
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
        // The logged name identifies the bounding-box decorator, which is what tells these entries
        // apart from those of other decorators with the same signature.
        var __methodName =
            "Eldeza.CadViewEntities.DebugDrawing.ConcurrentGiViewportGeometryDebugDecoratorShellBoundingBoxes.Decorate";
        #region ARGUMENTS INITIALIZATION

        StringBuilder __callBuilder = new StringBuilder();
        // The four arguments are joined into one string, each written as declared type, name and
        // ToString value, followed by a space.
        __callBuilder.Append($"Eldeza.CadViewEntities.IGiViewportGeometry viewportGeometry = {viewportGeometry} ");
        __callBuilder.Append($"Eldeza.CadViewEntities.IGiViewport viewport = {viewport} ");
        __callBuilder.Append($"Eldeza.CadViewEntities.IGiSubEntityTraits subEntityTraits = {subEntityTraits} ");
        __callBuilder.Append($"Eldeza.CadViewEntities.IViewRepresentation viewRepresentation = {viewRepresentation} ");

        #endregion

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callBuilder.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            IGiViewportGeometry __returnValue =
                __item0.Decorate(viewportGeometry, viewport, subEntityTraits, viewRepresentation);
            __stopwatch.Stop();
            // The elapsed time covers only the wrapped Decorate call, not the argument formatting
            // above.
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                __methodName,
                __returnValue,
                __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }
}
