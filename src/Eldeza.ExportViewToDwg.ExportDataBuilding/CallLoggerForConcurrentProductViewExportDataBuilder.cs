/*
 * Wraps an IConcurrentProductViewExportDataBuilder and logs each BuildExportData call with the
 * view id. It then times the forwarded call and logs the returned FallibleExportDataBuildResult
 * with the elapsed milliseconds. Exceptions are logged as warnings and rethrown unchanged, so the
 * wrapper adds only log output.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductViewExportDataBuilder
    : IConcurrentProductViewExportDataBuilder
{
    internal CallLoggerForConcurrentProductViewExportDataBuilder(
        IConcurrentProductViewExportDataBuilder __value,
        ILogger logger)
    {
        // Both dependencies are validated up front, so BuildExportData never runs with a null
        // inner builder or logger.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    private readonly ILogger _logger;

    /// <inheritdoc cref="IConcurrentProductViewExportDataBuilder.BuildExportData"/>
    public FallibleExportDataBuildResult BuildExportData(ViewId viewId)
    {
        // This is a constant name of ConcurrentProductViewExportDataBuilder.BuildExportData,
        // logged the same way regardless of the wrapped type.
        const string methodName =
            $"{nameof(Eldeza)}.{nameof(ExportViewToDwg)}.{nameof(ExportDataBuilding)}.{nameof(ConcurrentProductViewExportDataBuilder)}.{nameof(BuildExportData)}";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // The stopwatch measures only the inner call, because it is stopped before the result is
        // logged.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.BuildExportData(viewId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);

            return __returnValue;
        }
        catch (Exception exception)
        {
            // The failure path logs no timing, and the bare throw keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The builder that does the real work; it never changes after construction.
    /// </summary>
    private readonly IConcurrentProductViewExportDataBuilder __item0;
}
