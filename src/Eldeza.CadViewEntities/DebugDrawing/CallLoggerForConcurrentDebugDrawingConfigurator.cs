/*
 * Wraps a debug-drawing configurator and adds logging: each property get or set is forwarded to
 * the wrapped instance. Before the call a debug entry lists the arguments, and after it a debug
 * entry gives any return value and the elapsed milliseconds. If the call throws, a warning carries
 * the exception, which is then rethrown unchanged, so callers see the same behavior as with the
 * wrapped object. Getters log an empty argument string and setters log the assigned value.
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

/// <summary>
/// The debugger steps over these members, so stepping into a property lands in the wrapped
/// configurator's code instead.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentDebugDrawingConfigurator : IConcurrentDebugDrawingConfigurator
{
    /// <summary>
    /// The wrapped configurator. Every member delegates to it and adds nothing but logging.
    /// </summary>
    private readonly IConcurrentDebugDrawingConfigurator __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are required, and a null argument throws before any field is set.
    /// </summary>
    internal CallLoggerForConcurrentDebugDrawingConfigurator(
        IConcurrentDebugDrawingConfigurator __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }

    public NormalDrawingSettings NormalDrawingSettings
    {
        get
        {
            // The logged name is the wrapped type's accessor, not this wrapper's. It is a literal
            // string, so renaming that type does not update it.
            var __methodName =
                "Eldeza.CadViewEntities.DebugDrawing.ConcurrentDebugDrawingConfigurator.get_NormalDrawingSettings";
            #region ARGUMENTS INITIALIZATION

            StringBuilder __callBuilder = new StringBuilder();

            #endregion

            // This entry is written before the stopwatch starts, so building and writing it is not
            // counted in the elapsed time.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callBuilder.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                NormalDrawingSettings __returnValue = __item0.NormalDrawingSettings;
                // The stopwatch is stopped only on success, and the exception path logs no elapsed
                // time.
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
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }
        set
        {
            var __methodName =
                "Eldeza.CadViewEntities.DebugDrawing.ConcurrentDebugDrawingConfigurator.set_NormalDrawingSettings";
            #region ARGUMENTS INITIALIZATION

            StringBuilder __callBuilder = new StringBuilder();
            // The value is rendered through its ToString, which for the NormalDrawingSettings
            // record struct lists its members.
            __callBuilder.Append($"Eldeza.CadViewEntities.DebugDrawing.NormalDrawingSettings value = {value} ");

            #endregion

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callBuilder.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                __item0.NormalDrawingSettings = value;
                __stopwatch.Stop();
                // Setters have no result, so this entry carries only the name and the timing.
                _logger.Debug(
                    "{MethodName} returns for {ElapsedTime} ms",
                    __methodName,
                    __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }

    public bool ShowBoundingBoxes
    {
        get
        {
            var __methodName =
                "Eldeza.CadViewEntities.DebugDrawing.ConcurrentDebugDrawingConfigurator.get_ShowBoundingBoxes";
            #region ARGUMENTS INITIALIZATION

            StringBuilder __callBuilder = new StringBuilder();

            #endregion

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callBuilder.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                bool __returnValue = __item0.ShowBoundingBoxes;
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
        set
        {
            var __methodName =
                "Eldeza.CadViewEntities.DebugDrawing.ConcurrentDebugDrawingConfigurator.set_ShowBoundingBoxes";
            #region ARGUMENTS INITIALIZATION

            StringBuilder __callBuilder = new StringBuilder();
            // Only the new value is logged; the value being replaced is not read.
            __callBuilder.Append($"bool value = {value} ");

            #endregion

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callBuilder.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                __item0.ShowBoundingBoxes = value;
                __stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns for {ElapsedTime} ms",
                    __methodName,
                    __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Read-only here: unlike the other two properties, there is no setter to forward.
    /// </summary>
    public bool DebugDrawingRequested
    {
        get
        {
            var __methodName =
                "Eldeza.CadViewEntities.DebugDrawing.ConcurrentDebugDrawingConfigurator.get_DebugDrawingRequested";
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
