/*
 * Logging proxy around a family pre-erase handler that takes a view and the id of the family to
 * erase. Handle records the call and both arguments at debug level, forwards it, and records the
 * elapsed milliseconds. Any exception is logged as a warning and rethrown.
 */
using System.Diagnostics;
using System.Text;

using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTableInStampPreEraseHandler : IConcurrentFamilyPreEraseHandler
{
    private readonly IConcurrentFamilyPreEraseHandler _decorated;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentTableInStampPreEraseHandler(IConcurrentFamilyPreEraseHandler decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _decorated = decorated;
    }

    public void Handle(IProductView view, FamilyId familyToErase)
    {
        // Log entries carry the wrapped handler's method name rather than this proxy's.
        const string methodName = "Eldeza.Editor.Basic.Reactors.Erasing.ConcurrentTableInStampPreEraseHandler.Handle";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Views.IProductView view = {view} ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyToErase = {familyToErase} ");
        // The arguments are passed as one prebuilt string, so the structured log holds them as
        // text, not as separate properties.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            _decorated.Handle(view, familyToErase);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch(Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
