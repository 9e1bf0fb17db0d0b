/*
 * Wraps an IConcurrentSingleViewExportDataBuilder and logs each TryBuild call with its write
 * access and view id. It times the forwarded call and logs the boolean outcome with the elapsed
 * milliseconds. The out values come straight from the inner builder, and exceptions are logged as
 * warnings and rethrown.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSingleViewExportDataBuilder
    : IConcurrentSingleViewExportDataBuilder
{
    internal CallLoggerForConcurrentSingleViewExportDataBuilder(
        IConcurrentSingleViewExportDataBuilder __value,
        ILogger logger)
    {
        // A null inner builder or logger is rejected here, so later calls need no null checks.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    private readonly ILogger _logger;

    /// <inheritdoc cref="IConcurrentSingleViewExportDataBuilder.TryBuild"/>
    public bool TryBuild(RepositoryWriteAccess access, ViewId viewId, [MaybeNullWhen(false)] out SingleViewExportData data, out string errorMessage)
    {
        // This is a fixed name of ConcurrentSingleViewExportDataBuilder.TryBuild, used in both the
        // entry and exit log lines.
        const string methodName =
            $"{nameof(Eldeza)}.{nameof(ExportViewToDwg)}.{nameof(ExportDataBuilding)}.{nameof(ConcurrentSingleViewExportDataBuilder)}.{nameof(TryBuild)}";

        // Only the two input arguments are recorded; the out parameters have no value yet at this
        // point.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access = {access} ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The out arguments are passed through directly, so data and errorMessage are exactly
            // what the inner builder assigned. The return log below records only the bool, not the
            // data or the error message.
            var __returnValue = __item0.TryBuild(access, viewId, out data, out errorMessage);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);

            return __returnValue;
        }
        catch (Exception exception)
        {
            // If the inner call throws, the caller never observes the out values; the bare throw
            // keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The wrapped builder; it is assigned once and receives every call.
    /// </summary>
    private readonly IConcurrentSingleViewExportDataBuilder __item0;
}
