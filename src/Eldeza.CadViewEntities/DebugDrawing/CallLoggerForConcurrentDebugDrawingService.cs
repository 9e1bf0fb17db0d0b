/*
 * Wraps a debug-drawing service and adds logging: it forwards GetDebugDrawingViewportDraw and the
 * DebugDrawingRequested getter to the wrapped service. Each call writes a debug entry with its
 * arguments, then either a debug entry with the result and elapsed milliseconds or a warning with
 * the exception. The exception is rethrown unchanged.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Text;
using Eldeza.CadViewEntities.DebugDrawing;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewEntities.DebugDrawing;

[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentDebugDrawingService : IConcurrentDebugDrawingService
{
    private readonly IConcurrentDebugDrawingService __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are required, and a null argument throws.
    /// </summary>
    internal CallLoggerForConcurrentDebugDrawingService(IConcurrentDebugDrawingService __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }

    public IGiViewportDraw GetDebugDrawingViewportDraw(
        IGiViewportDraw viewportDraw,
        IViewRepresentation viewRepresentation)
    {
        var __methodName =
            "Eldeza.CadViewEntities.DebugDrawing.ConcurrentDebugDrawingService.GetDebugDrawingViewportDraw";
        #region ARGUMENTS INITIALIZATION

        StringBuilder __callBuilder = new StringBuilder();
        // Arguments are rendered through their ToString, so the log shows whatever those types
        // print, which is the type name for objects that do not override it.
        __callBuilder.Append($"Eldeza.CadViewEntities.IGiViewportDraw viewportDraw = {viewportDraw} ");
        __callBuilder.Append($"Eldeza.CadViewEntities.IViewRepresentation viewRepresentation = {viewRepresentation} ");

        #endregion

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callBuilder.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            // The returned draw object is passed back as is. Whether it is the input or a
            // different object depends only on the wrapped service.
            IGiViewportDraw __returnValue = __item0.GetDebugDrawingViewportDraw(viewportDraw, viewRepresentation);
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
            // The exception is logged at warning level and rethrown, so handling it stays with the
            // caller.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Only a getter is exposed here, so there is nothing to forward for writes.
    /// </summary>
    public bool DebugDrawingRequested
    {
        get
        {
            var __methodName =
                "Eldeza.CadViewEntities.DebugDrawing.ConcurrentDebugDrawingService.get_DebugDrawingRequested";
            #region ARGUMENTS INITIALIZATION

            StringBuilder __callBuilder = new StringBuilder();

            #endregion

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callBuilder.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                bool __returnValue = __item0.DebugDrawingRequested;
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
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
