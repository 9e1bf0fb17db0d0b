/*
 * Logs calls to a layer names sorter and forwards them unchanged to the wrapped instance. Each of
 * the two Sort overloads logs a debug entry with the argument text and times the wrapped call. It
 * then logs the result and the elapsed milliseconds, or logs a warning and rethrows if the call
 * fails.
 */
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Text;

namespace Eldeza.CadViewEntities.Layers;

#pragma warning disable CS0436

/// <summary>
/// Provides logging for calls of methods of the <see cref="ConcurrentLayerNamesSorter"/> class.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentLayerNamesSorter : IConcurrentLayerNamesSorter
{
    #region [.fields.]

    /// <summary>
    /// One logger serves both Sort overloads.
    /// </summary>
    private readonly ILogger _logger;

    #endregion

    #region [.ctor.]

    /// <summary>Initializes a new instance of the specific class.</summary>
    internal CallLoggerForConcurrentLayerNamesSorter(IConcurrentLayerNamesSorter @__value, ILogger @logger)
    {
        // Both arguments are checked before assignment; no cast is needed because the wrapped
        // value already has the interface type.
        Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));
        Guard.ThrowIf.Argument.IsNull(@logger, nameof(logger));
        _logger = @logger;
        __item0 = @__value;
    }

    #endregion

    #region [.private field: '__item0 : ConcurrentLayerNamesSorter'.]

    private readonly IConcurrentLayerNamesSorter __item0;

    #endregion

    #region [.interface implementation: IConcurrentLayerNamesSorter.]

    /// <summary>Sorts the provided layer names.</summary>
    /// <returns>The sorted layer names.</returns>
    public IEnumerable<string> Sort(IEnumerable<string> layerNames) // Eldeza.CadViewEntities.Layers.ConcurrentLayerNamesSorter
    {
        #region Tracing

        // Both overloads log under this same name, so their entries differ only in the parameter
        // type written into the arguments text.
        const string MethodName = "Eldeza.CadViewEntities.Layers.ConcurrentLayerNamesSorter.Sort";

        var arguments = new StringBuilder();
        // The sequence is interpolated through its own ToString; this line does not enumerate it
        // itself.
        _ = arguments.Append($"System.Collections.Generic.IEnumerable<string> layerNames = {layerNames} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            MethodName,
            arguments.ToString());

        // If the returned sequence is evaluated lazily, sorting work done during later enumeration
        // falls outside this timing.
        var stopwatch = Stopwatch.StartNew();
        #endregion

        try
        {
            var __returnValue = 
            __item0.Sort(layerNames);

            #region Tracing
            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                MethodName,
                __returnValue,
                stopwatch.ElapsedMilliseconds);
            #endregion

            return __returnValue;
        }
        catch (Exception e)
        {
            #region Tracing
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                MethodName,
                e);
            #endregion

            // Rethrown with its original stack trace after the warning.
            throw;
        }
    }

    #endregion

    #region [.method: Sort : ConstantList<System.String>.]

    /// <summary>Sorts the provided layer names.</summary>
    /// <returns>The sorted layer names.</returns>
    public ConstantList<string> Sort(ConstantList<string> layerNames) // Eldeza.CadViewEntities.Layers.ConcurrentLayerNamesSorter
    {
        #region Tracing

        const string MethodName = "Eldeza.CadViewEntities.Layers.ConcurrentLayerNamesSorter.Sort";

        var arguments = new StringBuilder();
        // The literal parameter type prefix here is what distinguishes this overload's entries in
        // the log.
        _ = arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<string> layerNames = {layerNames} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            MethodName,
            arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        #endregion

        try
        {
            // The wrapped sorter's result is returned unchanged after logging.
            var __returnValue = 
            __item0.Sort(layerNames);

            #region Tracing
            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                MethodName,
                __returnValue,
                stopwatch.ElapsedMilliseconds);
            #endregion

            return __returnValue;
        }
        catch (Exception e)
        {
            #region Tracing
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                MethodName,
                e);
            #endregion

            throw;
        }
    }

    #endregion
}
