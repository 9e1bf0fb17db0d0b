/*
 * Wraps three services in proxies that log every call at debug level. Each proxy keeps the real
 * target and a logger, and each member forwards through CallLogging.Invoke along with a method
 * name and a text of its arguments. Invoke logs the call, times it, and logs the return value with
 * the elapsed milliseconds; if the call throws, it logs a warning with the exception and rethrows
 * it. Members with out parameters copy the result through a local, because a lambda cannot capture
 * an out parameter.
 */
namespace Eldeza.FamiliesExplorer;

using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

[DebuggerStepThrough]
internal static class CallLogging
{
    /// <summary>
    /// Runs call and returns its result unchanged; the only side effects are log entries, so
    /// callers behave the same with or without the proxy.
    /// </summary>
    internal static T Invoke<T>(ILogger logger, string methodName, string arguments, Func<T> call)
    {
        LoggerExtensions.Debug(logger, "{MethodName} is called {Arguments}", methodName, arguments);
        // Timing starts after the entry log is written, so writing that log is not counted in the
        // elapsed time.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = call();
            // Stopped before the return log is written, so the logged milliseconds cover only the
            // wrapped call.
            stopwatch.Stop();
            LoggerExtensions.Debug(logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // On failure no elapsed time is logged; the exception is passed as a destructured
            // property rather than as text.
            LoggerExtensions.Warning(logger, "{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace, so callers see the exception exactly as
            // the target raised it.
            throw;
        }
    }
}

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentClientPropertyInfoProvider :
    IConcurrentClientPropertyInfoProvider,
    IConcurrentEventSubscriber<IDataCacheEntry<IProjectFamilyFacadesData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber
{
    /// <summary>
    /// Prefixed to each logged method name, so log entries carry this fixed name rather than the
    /// proxy's own type name.
    /// </summary>
    const string TypeName = "Eldeza.FamiliesExplorer.ConcurrentClientPropertyInfoProvider";

    readonly IConcurrentClientPropertyInfoProvider _provider;
    readonly IConcurrentEventSubscriber<IDataCacheEntry<IProjectFamilyFacadesData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy> _subscriber;
    readonly ILogger _logger;

    /// <summary>
    /// The target arrives as object and is cast to both interfaces here, so a target missing either
    /// one fails with InvalidCastException at construction rather than on first use; both fields
    /// then refer to the same object.
    /// </summary>
    internal CallLoggerForConcurrentClientPropertyInfoProvider(object target, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _provider = (IConcurrentClientPropertyInfoProvider)target;
        _subscriber = (IConcurrentEventSubscriber<IDataCacheEntry<IProjectFamilyFacadesData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>)target;
    }

    /// <summary>
    /// Property reads are logged too, with an empty argument text.
    /// </summary>
    public IPropertyValueInfoProvider ValueInfoProvider =>
        CallLogging.Invoke(_logger, TypeName + ".get_ValueInfoProvider", string.Empty, () => _provider.ValueInfoProvider);

    public bool TryProvideName(FamilyFieldIdInHierarchy familyFieldIdInHierarchy, [MaybeNullWhen(false)] out string name)
    {
        // The lambda writes into this local; it is copied to name only after Invoke returns, so if
        // the call throws, the exception propagates before name is assigned.
        string? providedName = null;
        var found = CallLogging.Invoke(
            _logger,
            TypeName + ".TryProvideName",
            $"Eldeza.ModelsRepository.DataProvider.FamilyFieldIdInHierarchy familyFieldIdInHierarchy = {familyFieldIdInHierarchy} ",
            () => _provider.TryProvideName(familyFieldIdInHierarchy, out providedName));
        name = providedName;
        return found;
    }

    public bool TryProvideName(NestedFamilyFieldIdInHierarchy nestedFamilyFieldIdInHierarchy, [MaybeNullWhen(false)] out string name)
    {
        string? providedName = null;
        // Logged under the same method name as the other overload; the argument text, which names
        // the parameter type, is what tells them apart.
        var found = CallLogging.Invoke(
            _logger,
            TypeName + ".TryProvideName",
            $"Eldeza.ModelsRepository.DataProvider.NestedFamilyFieldIdInHierarchy nestedFamilyFieldIdInHierarchy = {nestedFamilyFieldIdInHierarchy} ",
            () => _provider.TryProvideName(nestedFamilyFieldIdInHierarchy, out providedName));
        name = providedName;
        return found;
    }

    public bool IsIdentifierValid(FamilyFieldIdInHierarchy familyFieldIdInHierarchy) =>
        CallLogging.Invoke(
            _logger,
            TypeName + ".IsIdentifierValid",
            $"Eldeza.ModelsRepository.DataProvider.FamilyFieldIdInHierarchy familyFieldIdInHierarchy = {familyFieldIdInHierarchy} ",
            () => _provider.IsIdentifierValid(familyFieldIdInHierarchy));

    /// <summary>
    /// Invoke sees only the returned Task, so the logged time covers the synchronous part of
    /// OnRaise, and a fault raised later inside the task is not logged as a warning here.
    /// </summary>
    public Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack) =>
        CallLogging.Invoke(
            _logger,
            TypeName + ".OnRaise",
            $"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ",
            () => _subscriber.OnRaise(pack));
}

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForFamilyPropertyIdentifiersHierarchyEditor : IFamilyPropertyIdentifiersHierarchyEditor
{
    const string TypeName = "Eldeza.FamiliesExplorer.FamilyPropertyIdentifiersHierarchyEditor";

    readonly IFamilyPropertyIdentifiersHierarchyEditor _editor;
    readonly ILogger _logger;

    internal CallLoggerForFamilyPropertyIdentifiersHierarchyEditor(IFamilyPropertyIdentifiersHierarchyEditor target, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _editor = target;
    }

    public bool TryAskUserToEditHierarchy(
        ConstantList<FamilyFieldIdInHierarchy> initialHierarchy,
        out ConstantList<PropertyInHierarchyData> result,
        Window? parent)
    {
        // The default! value is only a placeholder; the target's out argument overwrites it inside
        // the lambda before it is copied to result.
        ConstantList<PropertyInHierarchyData> edited = default!;
        var accepted = CallLogging.Invoke(
            _logger,
            TypeName + ".TryAskUserToEditHierarchy",
            $"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.FamilyFieldIdInHierarchy> initialHierarchy = {initialHierarchy} "
                + $"System.Windows.Window? parent = {parent} ",
            () => _editor.TryAskUserToEditHierarchy(initialHierarchy, out edited, parent));
        result = edited;
        return accepted;
    }

    public bool TryAskUserToEditHierarchy(
        FamilyFieldIdInHierarchy initialHierarchy,
        out ConstantList<PropertyInHierarchyData> result,
        Window? parent)
    {
        ConstantList<PropertyInHierarchyData> edited = default!;
        var accepted = CallLogging.Invoke(
            _logger,
            TypeName + ".TryAskUserToEditHierarchy",
            $"Eldeza.ModelsRepository.DataProvider.FamilyFieldIdInHierarchy initialHierarchy = {initialHierarchy} "
                + $"System.Windows.Window? parent = {parent} ",
            () => _editor.TryAskUserToEditHierarchy(initialHierarchy, out edited, parent));
        result = edited;
        return accepted;
    }
}

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForVisibleOrReferencePropertiesOrderer : IVisibleOrReferencePropertiesOrderer
{
    readonly IVisibleOrReferencePropertiesOrderer _orderer;
    readonly ILogger _logger;

    internal CallLoggerForVisibleOrReferencePropertiesOrderer(IVisibleOrReferencePropertiesOrderer target, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _orderer = target;
    }

    /// <summary>
    /// This proxy has no TypeName constant, so the full name is written inline. If the caller
    /// enumerates the returned sequence later, that work falls outside both the timing and the
    /// exception logging.
    /// </summary>
    public IEnumerable<IPropertyData> SelectAndOrder(IFamilyFacadeData facadeData) =>
        CallLogging.Invoke(
            _logger,
            "Eldeza.FamiliesExplorer.VisibleOrReferencePropertiesOrderer.SelectAndOrder",
            $"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData = {facadeData} ",
            () => _orderer.SelectAndOrder(facadeData));
}
