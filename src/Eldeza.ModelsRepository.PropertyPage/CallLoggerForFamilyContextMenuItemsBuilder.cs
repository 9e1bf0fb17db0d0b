/*
 * Decorates a context-menu item builder so each Build call is logged with its entry and property
 * arguments, its result and its duration, and any exception is logged as a warning before being
 * rethrown. Unlike the event wrappers, the constructor receives the builder already typed, so no
 * cast can fail here; both arguments must be non-null.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.PropertyPage;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForFamilyContextMenuItemsBuilder : IFamilyContextMenuItemsBuilder
{
    private readonly IFamilyContextMenuItemsBuilder _builder;
    private readonly ILogger _logger;

    internal CallLoggerForFamilyContextMenuItemsBuilder(IFamilyContextMenuItemsBuilder builder, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _builder = builder;
    }

    /// <summary>
    /// The list is returned exactly as the inner builder produced it; the stopwatch starts after
    /// the entry log is written, so the time covers only the inner Build call.
    /// </summary>
    public IReadOnlyList<IContextMenuItem> Build(IDataCacheEntry<IFamilyDescriptionData> entry, IPropertyDescriptionData property)
    {
        const string methodName = "Eldeza.ModelsRepository.PropertyPage.FamilyContextMenuItemsBuilder.Build";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData> entry = {entry} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.PropertyPage.IPropertyDescriptionData property = {property} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            IReadOnlyList<IContextMenuItem> items = _builder.Build(entry, property);

            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, items, stopwatch.ElapsedMilliseconds);

            return items;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
