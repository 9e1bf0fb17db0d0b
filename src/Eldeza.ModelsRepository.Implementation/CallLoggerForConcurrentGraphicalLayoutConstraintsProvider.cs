/*
 * Logs calls made to a wrapped IConcurrentGraphicalLayoutConstraintsProvider, covering both
 * queries that return obligatory and forbidden facade ids for a layout kind. Each method logs its
 * argument at debug level and runs the inner query under a stopwatch. It then logs the returned
 * list and elapsed milliseconds, or logs the exception as a warning and rethrows it. The two
 * methods share no state beyond the wrapped provider and the logger, so their calls are
 * independent.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.Implementation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentGraphicalLayoutConstraintsProvider
    : IConcurrentGraphicalLayoutConstraintsProvider
{
    /// <summary>
    /// Target of both forwarded queries; never replaced after construction.
    /// </summary>
    private readonly IConcurrentGraphicalLayoutConstraintsProvider __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Both dependencies are checked before either field is assigned.
    /// </summary>
    internal CallLoggerForConcurrentGraphicalLayoutConstraintsProvider(
        IConcurrentGraphicalLayoutConstraintsProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    public ConstantList<FamilyFacadeId> GetObligatoryFacades(GraphicalLayoutKind graphicalLayoutKind)
    {
        const string FunctionName = "Eldeza.ModelsRepository.Implementation.ConcurrentGraphicalLayoutConstraintsProvider.GetObligatoryFacades";
        var argumentsBuilder = new StringBuilder();
        // The layout kind is written with its full type name and its ToString value.
        argumentsBuilder.Append($"Eldeza.ModelsRepository.BasicData.DwgViewTemplate.GraphicalLayoutKind graphicalLayoutKind = {graphicalLayoutKind} ");
        _logger.Debug("{MethodName} is called {Arguments}", FunctionName, argumentsBuilder.ToString());
        var callDuration = Stopwatch.StartNew();
        try
        {
            // Whatever the inner provider returns is logged and then handed back unchanged.
            var retValue = __item0.GetObligatoryFacades(graphicalLayoutKind);
            callDuration.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                FunctionName,
                retValue,
                callDuration.ElapsedMilliseconds
            );
            return retValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", FunctionName, ex);
            // The rethrow keeps the original exception; the stopwatch is left running and its time
            // is never reported.
            throw;
        }
    }

    public ConstantList<FamilyFacadeId> GetForbiddenFacades(GraphicalLayoutKind graphicalLayoutKind)
    {
        const string FunctionName = "Eldeza.ModelsRepository.Implementation.ConcurrentGraphicalLayoutConstraintsProvider.GetForbiddenFacades";
        var argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.BasicData.DwgViewTemplate.GraphicalLayoutKind graphicalLayoutKind = {graphicalLayoutKind} ");
        _logger.Debug("{MethodName} is called {Arguments}", FunctionName, argumentsBuilder.ToString());
        var callDuration = Stopwatch.StartNew();
        try
        {
            // The forbidden-facade lookup follows the same log, time and forward steps as the
            // obligatory one above.
            var retValue = __item0.GetForbiddenFacades(graphicalLayoutKind);
            callDuration.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                FunctionName,
                retValue,
                callDuration.ElapsedMilliseconds
            );
            return retValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", FunctionName, ex);
            throw;
        }
    }
}
