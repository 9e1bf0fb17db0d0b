/*
 * Wraps another IBoundInstanceDataCreator and logs each Create call around it. It first writes a
 * debug entry with the method name and both arguments, then times the forwarded call. On success
 * it logs the returned entry with the elapsed milliseconds. On failure it logs the exception as a
 * warning and rethrows it, so callers see the same result or exception as they would without the
 * wrapper.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForBoundInstanceDataCreator
    : IBoundInstanceDataCreator
{
    internal CallLoggerForBoundInstanceDataCreator(
        IBoundInstanceDataCreator __value,
        ILogger logger)
    {
        // Both dependencies are checked before either field is assigned, so a null argument fails
        // construction instead of failing later inside Create.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    private readonly ILogger _logger;

    /// <inheritdoc cref="IBoundInstanceDataCreator.Create"/>
    public IDataCacheEntry<IBoundProductInstanceData> Create(
        IRepositoryReadAccess readAccess,
        IDataCacheEntry<IProductInstanceData> productInstanceDataEntry)
    {
        // Built with nameof, so the name is a compile-time constant that tracks renames. It always
        // reads BoundInstanceDataCreator.Create, whichever implementation is actually wrapped.
        const string methodName =
            $"{nameof(Eldeza)}.{nameof(ExportViewToDwg)}.{nameof(ExportDataBuilding)}.{nameof(BoundInstanceDataCreator)}.{nameof(Create)}";

        // Each argument is formatted through its ToString and followed by a trailing space; a null
        // argument formats as empty text.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData> productInstanceDataEntry = {productInstanceDataEntry} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // Timing starts after the call-entry log and stops before the return log, so the
        // milliseconds cover only the inner Create.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.Create(readAccess, productInstanceDataEntry);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);

            return __returnValue;
        }
        catch (Exception exception)
        {
            // No elapsed time is logged on failure, and the bare throw keeps the original stack
            // trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The instance every call is forwarded to; it is set once in the constructor.
    /// </summary>
    private readonly IBoundInstanceDataCreator __item0;
}
