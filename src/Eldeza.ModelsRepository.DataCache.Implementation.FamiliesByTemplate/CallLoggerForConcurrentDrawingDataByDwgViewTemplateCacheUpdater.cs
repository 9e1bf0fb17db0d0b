/*
 * Wraps an object that implements both IAsyncDisposable and the cache updater interface, and adds
 * logging around each call it forwards. Every public method follows the same pattern. It builds a
 * full method name and a text of its arguments, then logs them at Debug level. It times the
 * forwarded call with a Stopwatch and logs the elapsed milliseconds on success. If the call
 * throws, it logs a Warning with the exception and rethrows it unchanged. The proxy keeps no state
 * besides the wrapped object and the logger, so calls can overlap freely.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

using __TargetType = IConcurrentDrawingDataByDwgViewTemplateCacheUpdater;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDrawingDataByDwgViewTemplateCacheUpdater : IAsyncDisposable, __TargetType
{
    /// <summary>
    /// Both fields hold the same wrapped object, seen through the two interfaces it has to
    /// implement; DisposeAsync goes through the first and every update method through the second.
    /// </summary>
    private readonly IAsyncDisposable __DisposeAsync__;
    private readonly __TargetType __Interface__;
    private readonly ILogger _logger;

    /// <exception cref="ArgumentNullException">The value <paramref name="logger"/> is <see langword="null"/>.</exception>
    internal CallLoggerForConcurrentDrawingDataByDwgViewTemplateCacheUpdater(object @__value, ILogger logger)
    {
        // The wrapped value is checked for null as well as the logger, so either one being null
        // throws ArgumentNullException before any field is set.
        ThrowIf.Argument.IsNull(@__value);
        ThrowIf.Argument.IsNull(logger);

        _logger = logger;

        // These casts throw InvalidCastException when the value lacks either interface, so a
        // half-built proxy is never created.
        __DisposeAsync__ = (IAsyncDisposable)@__value;
        __Interface__ = (__TargetType)@__value;
    }

    public async ValueTask DisposeAsync()
    {
        // Built with nameof, so renaming a namespace part or the wrapped type keeps the text in
        // step; the result reads like
        // "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCacheUpdater.DisposeAsync",
        // naming the wrapped type rather than this proxy.
        string __MethodName__ = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(FamiliesByTemplate)}." +
            $"{nameof(ConcurrentDrawingDataByDwgViewTemplateCacheUpdater)}.{nameof(DisposeAsync)}";

        // DisposeAsync takes no arguments, so the logged argument text is an empty string.
        StringBuilder __fArguments__ = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __MethodName__, __fArguments__.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // ConfigureAwait(false) lets the rest of the method, including the success log, run
            // without the captured synchronization context.
            await __DisposeAsync__.DisposeAsync().ConfigureAwait(false);
            stopwatch.Stop();
            // Elapsed time is logged only on success; on the exception path the stopwatch is left
            // running and its value is not reported.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName__, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __ex__)
        {
            // The @ in the template asks the logger to render the exception's structure; the bare
            // throw keeps the original stack trace for callers.
            _logger.Warning("{MethodName} throws {@Exception}", __MethodName__, __ex__);
            throw;
        }
    }

    public void UpdateForWholeViewWithForceCacheEntryCreation(ViewId viewWithDwgTemplateId, in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider)
    {
        string __MethodName__ = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(FamiliesByTemplate)}." +
            $"{nameof(ConcurrentDrawingDataByDwgViewTemplateCacheUpdater)}.{nameof(UpdateForWholeViewWithForceCacheEntryCreation)}";

        StringBuilder __fArguments__ = new StringBuilder();
        // Each argument is written as "type name = value" followed by a space, so entries run one
        // after another in a single string; the ViewId is rendered by its ToString.
        __fArguments__.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataProvider)}.{nameof(ViewId)} {nameof(viewWithDwgTemplateId)} = {viewWithDwgTemplateId} ");
        // The in-parameter's value is not rendered; a fixed placeholder text is written in its
        // place, so logs never show the provider's contents.
        __fArguments__.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(FamiliesByTemplate)}." +
          $"{nameof(DataForViewWithDwgTemplateUpdateProvider)} {nameof(dataForUpdateProvider)} = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", __MethodName__, __fArguments__.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The in-argument is passed on by reference, so the wrapped implementation sees the
            // caller's instance, not a copy made by this proxy.
            __Interface__.UpdateForWholeViewWithForceCacheEntryCreation(viewWithDwgTemplateId, dataForUpdateProvider);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName__, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __ex__)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __MethodName__, __ex__);
            throw;
        }
    }

    public void UpdateForWholeView(ViewId viewWithDwgTemplateId, in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider)
    {
        string __MethodName__ = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(FamiliesByTemplate)}." +
            $"{nameof(ConcurrentDrawingDataByDwgViewTemplateCacheUpdater)}.{nameof(UpdateForWholeView)}";

        StringBuilder __fArguments__ = new StringBuilder();
        __fArguments__.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataProvider)}.{nameof(ViewId)} {nameof(viewWithDwgTemplateId)} = {viewWithDwgTemplateId} ");
        __fArguments__.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(FamiliesByTemplate)}." +
          $"{nameof(DataForViewWithDwgTemplateUpdateProvider)} {nameof(dataForUpdateProvider)} = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", __MethodName__, __fArguments__.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __Interface__.UpdateForWholeView(viewWithDwgTemplateId, dataForUpdateProvider);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName__, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __ex__)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __MethodName__, __ex__);
            throw;
        }
    }

    public void UpdateForChangedInstances(ViewId viewWithDwgTemplateId, in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider, Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<ProductInstanceId> changedInstancesIds)
    {
        string __MethodName__ = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(FamiliesByTemplate)}." +
            $"{nameof(ConcurrentDrawingDataByDwgViewTemplateCacheUpdater)}.{nameof(UpdateForChangedInstances)}";

        StringBuilder __fArguments__ = new StringBuilder();
        __fArguments__.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataProvider)}.{nameof(ViewId)} {nameof(viewWithDwgTemplateId)} = {viewWithDwgTemplateId} ");
        __fArguments__.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(FamiliesByTemplate)}." +
          $"{nameof(DataForViewWithDwgTemplateUpdateProvider)} {nameof(dataForUpdateProvider)} = RefLike type without ToString() method ");
        // The set of changed instance ids is interpolated through its own ToString, so how much of
        // it appears in the log depends on that type.
        __fArguments__.Append("Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet" +
          $"<{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataProvider)}.{nameof(ProductInstanceId)}> {nameof(changedInstancesIds)} = {changedInstancesIds} ");
        _logger.Debug("{MethodName} is called {Arguments}", __MethodName__, __fArguments__.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // Same logging and timing path as the other update methods; only the extra changed-ids
            // argument differs.
            __Interface__.UpdateForChangedInstances(viewWithDwgTemplateId, dataForUpdateProvider, changedInstancesIds);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName__, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __ex__)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __MethodName__, __ex__);
            throw;
        }
    }
}
