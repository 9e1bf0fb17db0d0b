/*
 * Wraps one concurrent cache object for ITableReferenceInStampData, exposes it through six cache
 * interfaces and logs every forwarded call. The constructor casts the single wrapped object to
 * each interface and keeps one field per view. Each member then follows the same pattern: log the
 * method name and argument text at Debug level, time the inner call with a Stopwatch, and log the
 * result and elapsed milliseconds. If the inner call throws, the member logs a Warning and
 * rethrows. The DataCacheEntryRequested event works differently: the proxy subscribes once to the
 * inner cache's event and relays each raise to its own private subscribers, and outside handlers
 * attach only to that private list.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Text;

using Eldeza.Collaboration.VCS;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.Infrastructure.Model;
using Eldeza.RouteTrace;

using Eldeza.EventBroker;
using Prisarix.Common;
using Prisarix.Common.Logging;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these wrapper members, so stepping into a call
/// goes straight to the wrapped cache's code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTableReferenceInStampDataCache :
    IConcurrentDataCacheInternal<ITableReferenceInStampData>,
    IConcurrentDataCacheWithCreation<ITableReferenceInStampData>,
    IConcurrentDataCache<ITableReferenceInStampData>,
    IConcurrentDataCacheBase,
    IConcurrentSimpleDataCache,
    IConcurrentDataCache
{
    /// <summary>
    /// All six cache fields refer to the same object, each seen through a different interface, so
    /// every forwarded call reaches one instance no matter which field it uses.
    /// </summary>
    private readonly IConcurrentDataCache _untypedCache;
    private readonly IConcurrentDataCache<ITableReferenceInStampData> _typedCache;
    private readonly IConcurrentDataCacheBase _baseCache;
    private readonly IConcurrentDataCacheInternal<ITableReferenceInStampData> _internalCache;
    private readonly IConcurrentDataCacheWithCreation<ITableReferenceInStampData> _creatingCache;
    private readonly IConcurrentSimpleDataCache _simpleCache;
    private readonly ILogger _logger;

    /// <summary>
    /// Holds the handlers attached through this proxy; it is separate from the inner cache's own
    /// event and is raised only from OnDataCacheEntryRequested.
    /// </summary>
    private event InitializeDataCacheEventHandler _dataCacheEntryRequested;

    /// <summary>
    /// The value must implement all six interfaces. A missing one makes its explicit cast throw
    /// InvalidCastException before the subscription at the end runs. The null guard matters because
    /// casting null to an interface would not throw and would leave every field null.
    /// </summary>
    internal CallLoggerForConcurrentTableReferenceInStampDataCache(object value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<object>(value, nameof(value));
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));
        _logger = logger;
        _untypedCache = (IConcurrentDataCache)value;
        _typedCache = (IConcurrentDataCache<ITableReferenceInStampData>)value;
        _baseCache = (IConcurrentDataCacheBase)value;
        _internalCache = (IConcurrentDataCacheInternal<ITableReferenceInStampData>)value;
        _creatingCache = (IConcurrentDataCacheWithCreation<ITableReferenceInStampData>)value;
        _simpleCache = (IConcurrentSimpleDataCache)value;
        // From here on the inner cache holds a reference to this proxy through this handler, and
        // every raise of its event flows into the proxy's private event.
        _internalCache.DataCacheEntryRequested += OnDataCacheEntryRequested;
    }

    /// <summary>
    /// This is an explicit interface implementation, so the event is reachable only through
    /// IConcurrentDataCacheInternal. Its add and remove accessors change only the proxy's private
    /// event and never touch the inner cache's subscription list.
    /// </summary>
    event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<ITableReferenceInStampData>.DataCacheEntryRequested
    {
        add
        {
            // The logged name is fixed text naming ConcurrentTableReferenceInStampDataCache rather
            // than this proxy class, so log entries read as calls on the wrapped type.
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentTableReferenceInStampDataCache.add_DataCacheEntryRequested";
            var arguments = new StringBuilder();
            // The handler is written through string interpolation, which uses its ToString; a null
            // handler becomes empty text.
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            // The placeholders are filled in order by the two values that follow, so methodName
            // fills MethodName and the built text fills Arguments.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // The stopwatch starts after the entry log, so the time spent logging is not part of
            // the reported duration.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // This combines the new handler into the private delegate list; adding null leaves
                // the list unchanged.
                _dataCacheEntryRequested += value;
                // The stopwatch is stopped before the exit log is written, so the elapsed time
                // covers only the subscription itself.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original stack trace, so callers see the same exception
                // they would get without the proxy.
                throw;
            }
        }
        remove
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentTableReferenceInStampDataCache.remove_DataCacheEntryRequested";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added leaves the list unchanged. Removing the
                // last handler makes the field null, which is why OnDataCacheEntryRequested
                // invokes it with a null-conditional call.
                _dataCacheEntryRequested -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <summary>
    /// The value is read from the base-cache view. There are no arguments, so the logged argument
    /// text is empty.
    /// </summary>
    public Type DataId
    {
        get
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentTableReferenceInStampDataCache.get_DataId";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                Type result = _baseCache.DataId;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <summary>
    /// The untyped overload forwards to the untyped view, and the public typed overload below
    /// forwards to the typed view. Both log the same method name, so log lines alone cannot tell
    /// which overload ran.
    /// </summary>
    IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentTableReferenceInStampDataCache.GetCacheEntryOrNull";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            IDataCacheEntry result = _untypedCache.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            // A null result is logged like any other value and returned unchanged.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public IDataCacheEntry<ITableReferenceInStampData> GetCacheEntryOrNull(InstanceId instanceId)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentTableReferenceInStampDataCache.GetCacheEntryOrNull";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The entry comes back with its ITableReferenceInStampData type intact from the typed
            // view, so callers do not need to cast it.
            IDataCacheEntry<ITableReferenceInStampData> result = _typedCache.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public bool ContainsDataEntry(InstanceId instanceId)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentTableReferenceInStampDataCache.ContainsDataEntry";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The method only answers a yes-or-no question and creates nothing; the boolean is
            // logged and returned as is.
            bool result = _baseCache.ContainsDataEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// There is no return value, so the exit log reports only the elapsed time.
    /// </summary>
    public void EnsureCacheEntryCreated(InstanceId id)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentTableReferenceInStampDataCache.EnsureCacheEntryCreated";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // This goes to the internal view, not the creation view used by
            // GetOrAddDataCacheEntry, even though both take an instance id.
            _internalCache.EnsureCacheEntryCreated(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Both arguments are appended to the argument text, each followed by a space. The data is
    /// written through its ToString, so the log shows whatever that method returns. Here the id
    /// becomes "... id = 42 ...".
    /// </summary>
    public IDataCacheEntry<ITableReferenceInStampData> PushData(InstanceId id, ITableReferenceInStampData dataCache)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentTableReferenceInStampDataCache.PushData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.ITableReferenceInStampData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The entry returned by the inner cache is passed back unchanged and is also written
            // to the log.
            IDataCacheEntry<ITableReferenceInStampData> result = _internalCache.PushData(id, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The entry and the new data are logged through their ToString before the internal view
    /// performs the update.
    /// </summary>
    public void UpdateData(IDataCacheEntry<ITableReferenceInStampData> entry, ITableReferenceInStampData dataCache)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentTableReferenceInStampDataCache.UpdateData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ITableReferenceInStampData> entry = {entry} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.ITableReferenceInStampData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _internalCache.UpdateData(entry, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The two ClearData overloads log the same method name. Only the argument text tells them
    /// apart: this one shows an entry, and the next shows an instance id.
    /// </summary>
    public void ClearData(IDataCacheEntry<ITableReferenceInStampData> entry)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentTableReferenceInStampDataCache.ClearData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ITableReferenceInStampData> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _internalCache.ClearData(entry);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public void ClearData(InstanceId id)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentTableReferenceInStampDataCache.ClearData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // This clears by instance id through the internal view. Exceptions follow the same
            // log-then-rethrow path as the entry overload.
            _internalCache.ClearData(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// typeof(TCallContext) puts the runtime type argument into the argument text, and the handler
    /// appears through the delegate's ToString.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<ITableReferenceInStampData>> handler, TCallContext callContext)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentTableReferenceInStampDataCache.ForeachDataBasedOn";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ITableReferenceInStampData>> handler = {handler} ");
        arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Any time the inner cache spends running the handler counts toward the logged
            // duration. An exception from the handler that escapes the inner call is logged as
            // this method's warning and rethrown.
            _internalCache.ForeachDataBasedOn(instanceId, handler, callContext);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// This forwards through the creation view, the only interface here that has this member, and
    /// logs the returned entry.
    /// </summary>
    public IDataCacheEntry<ITableReferenceInStampData> GetOrAddDataCacheEntry(InstanceId instanceId)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentTableReferenceInStampDataCache.GetOrAddDataCacheEntry";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            IDataCacheEntry<ITableReferenceInStampData> result = _creatingCache.GetOrAddDataCacheEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Relays the inner cache's event to the handlers attached to the proxy. Unlike the other
    /// members, it neither logs nor times the relay. The null-conditional call reads the delegate
    /// once and does nothing when no handler is attached.
    /// </summary>
    private void OnDataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        _dataCacheEntryRequested?.Invoke(eventArgs);
    }
}
