/*
 * Wraps one data cache object and logs every call made through its interfaces. Each member logs
 * its name and formatted arguments at debug level, then times the call on the wrapped object with
 * a Stopwatch. It logs the result and the elapsed milliseconds on return; on an exception it logs
 * a warning and rethrows. The constructor casts the single wrapped object to six cache interfaces,
 * and each member calls the field of the interface it implements. The entry-request event is
 * relayed: the proxy subscribes once to the wrapped cache's event and re-raises it to handlers
 * attached through the proxy.
 */
#region using directives

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

#endregion

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

/// <summary>
/// DebuggerStepThrough makes the debugger step through these logging members instead of stopping
/// inside them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentWorkingDrawingsRegisterTemplatesDataCache :
    IConcurrentDataCacheInternal<WorkingDrawingsRegisterTemplateEntries>,
    IConcurrentDataCacheWithCreation<WorkingDrawingsRegisterTemplateEntries>,
    IConcurrentDataCache<WorkingDrawingsRegisterTemplateEntries>,
    IConcurrentDataCacheBase,
    IConcurrentSimpleDataCache,
    IConcurrentDataCache
{
    
    /// <summary>
    /// Receives every log line. The method-name constants below name the wrapped cache type, so log
    /// entries read as calls on that cache.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Backing list for handlers attached through the proxy. The wrapped cache never receives these
    /// handlers; it only holds the relay method subscribed in the constructor.
    /// </summary>
    private event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

    /// <summary>
    /// Implemented explicitly, so handlers can be attached only through an
    /// IConcurrentDataCacheInternal reference. Add and remove are logged and timed the same way as
    /// the methods.
    /// </summary>
    event InitializeDataCacheEventHandler? IConcurrentDataCacheInternal<WorkingDrawingsRegisterTemplateEntries>.DataCacheEntryRequested
    {
        add
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterTemplatesDataCache.add_DataCacheEntryRequested";
            var arguments = new StringBuilder();
            // String interpolation formats the handler through its ToString, so the log shows the
            // delegate's type name rather than the target method.
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            // Started after the entry line is logged, and stopped before the return line, so the
            // measured span covers only the delegated operation.
            var swInner = Stopwatch.StartNew();
            
            try
            {
                // Combining delegates changes only the proxy's own list. A handler added twice is
                // invoked twice each time the event is relayed.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                swInner.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, swInner.ElapsedMilliseconds);
                
                
            }
            catch (Exception ex)
            {
                // Logged as a warning, then rethrown with a bare throw, which keeps the original
                // stack trace. On this path no elapsed time is logged and the stopwatch is left
                // running.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        remove
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterTemplatesDataCache.remove_DataCacheEntryRequested";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var swInner = Stopwatch.StartNew();
            
            try
            {
                // Removing a handler that was never added leaves the list unchanged and does not
                // throw. If a handler was added twice, one remove takes out only one of its two
                // entries.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                swInner.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, swInner.ElapsedMilliseconds);
                
                
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Relay target subscribed to the wrapped cache. When the inner cache raises its event, this
    /// forwards the same arguments to every handler attached to the proxy. With no handlers
    /// attached, the null-conditional call does nothing.
    /// </summary>
    void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }

    /// <summary>
    /// The first parameter is the wrapped cache typed as object. It must implement all six
    /// interfaces, or a cast below throws InvalidCastException before the relay is subscribed.
    /// </summary>
    internal CallLoggerForConcurrentWorkingDrawingsRegisterTemplatesDataCache(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        
        _logger = logger;
        // Every field holds the same object seen through a different interface, so no member
        // changes which instance it reaches.
        __item0 = (IConcurrentDataCache)__value;
        __item1 = (IConcurrentDataCache<WorkingDrawingsRegisterTemplateEntries>)__value;
        __item2 = (IConcurrentDataCacheBase)__value;
        __item3 = (IConcurrentDataCacheInternal<WorkingDrawingsRegisterTemplateEntries>)__value;
        __item4 = (IConcurrentDataCacheWithCreation<WorkingDrawingsRegisterTemplateEntries>)__value;
        __item5 = (IConcurrentSimpleDataCache)__value;
        // Subscribed once for the proxy's lifetime, however many handlers later attach. From here
        // on, the wrapped cache's event holds a reference to this proxy.
        __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
    }

    /// <summary>
    /// Explicit implementation for the non-generic interface, returning the untyped entry through
    /// __item0. A caller holding the proxy directly reaches the generic overload below instead.
    /// </summary>
    IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterTemplatesDataCache.GetCacheEntryOrNull";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var swInner = Stopwatch.StartNew();
        
        try
        {
            var result = __item0.GetCacheEntryOrNull(instanceId);
            swInner.Stop();
            // ElapsedMilliseconds counts whole milliseconds, so a lookup taking 0.4 ms is logged
            // as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, swInner.ElapsedMilliseconds);
            
            return result;  
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
    
    /// <summary>
    /// Uses the same log name as the explicit overload above, so in the log the two differ only in
    /// the returned value.
    /// </summary>
    public IDataCacheEntry<WorkingDrawingsRegisterTemplateEntries>? GetCacheEntryOrNull(InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterTemplatesDataCache.GetCacheEntryOrNull";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var swInner = Stopwatch.StartNew();
        
        try
        {
            var result = __item1.GetCacheEntryOrNull(instanceId);
            swInner.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, swInner.ElapsedMilliseconds);
            
            return result;  
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Goes through the base interface view. The boolean result is written to the debug log as
    /// ReturnValue.
    /// </summary>
    public bool ContainsDataEntry(InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterTemplatesDataCache.ContainsDataEntry";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var swInner = Stopwatch.StartNew();
        
        try
        {
            var result = __item2.ContainsDataEntry(instanceId);
            swInner.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, swInner.ElapsedMilliseconds);
            
            return result;  
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Void members log only the elapsed time on return, with no ReturnValue property.
    /// </summary>
    public void EnsureCacheEntryCreated(InstanceId id)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterTemplatesDataCache.EnsureCacheEntryCreated";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var swInner = Stopwatch.StartNew();
        
        try
        {
            // Routed through the internal interface, the same view that owns the relayed event and
            // the push, update and clear members.
            __item3.EnsureCacheEntryCreated(id);
            swInner.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, swInner.ElapsedMilliseconds);
            
            
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Both the id and the data object are interpolated into the argument string, so the data
    /// appears in the log through its own ToString.
    /// </summary>
    public IDataCacheEntry<WorkingDrawingsRegisterTemplateEntries> PushData(InstanceId id, WorkingDrawingsRegisterTemplateEntries dataCache)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterTemplatesDataCache.PushData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.WorkingDrawingsRegisterTemplateEntries dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var swInner = Stopwatch.StartNew();
        
        try
        {
            var result = __item3.PushData(id, dataCache);
            swInner.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, swInner.ElapsedMilliseconds);
            
            return result;  
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Passes the entry and the new data straight to the internal view; the proxy does not look at
    /// either value.
    /// </summary>
    public void UpdateData(IDataCacheEntry<WorkingDrawingsRegisterTemplateEntries> entry, WorkingDrawingsRegisterTemplateEntries dataCache)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterTemplatesDataCache.UpdateData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.WorkingDrawingsRegisterTemplateEntries> entry = {entry} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.WorkingDrawingsRegisterTemplateEntries dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var swInner = Stopwatch.StartNew();
        
        try
        {
            __item3.UpdateData(entry, dataCache);
            swInner.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, swInner.ElapsedMilliseconds);
            
            
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Clears by entry object. The overload below clears by id and uses the same log name, so only
    /// the argument text tells the two apart.
    /// </summary>
    public void ClearData(IDataCacheEntry<WorkingDrawingsRegisterTemplateEntries> entry)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterTemplatesDataCache.ClearData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.WorkingDrawingsRegisterTemplateEntries> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var swInner = Stopwatch.StartNew();
        
        try
        {
            __item3.ClearData(entry);
            swInner.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, swInner.ElapsedMilliseconds);
            
            
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Same flow as the entry overload, but the wrapped cache receives just the untyped id.
    /// </summary>
    public void ClearData(InstanceId id)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterTemplatesDataCache.ClearData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var swInner = Stopwatch.StartNew();
        
        try
        {
            __item3.ClearData(id);
            swInner.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, swInner.ElapsedMilliseconds);
            
            
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The handler and context pass through untouched. Any time the wrapped cache spends calling
    /// the handler before it returns counts toward the logged milliseconds.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<WorkingDrawingsRegisterTemplateEntries>> handler, TCallContext callContext)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterTemplatesDataCache.ForeachDataBasedOn";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.WorkingDrawingsRegisterTemplateEntries>> handler = {handler} ");
        // typeof formats as the full type name, so with TCallContext as int the argument reads
        // System.Int32 callContext = 5 for a context of 5.
        arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var swInner = Stopwatch.StartNew();
        
        try
        {
            __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            swInner.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, swInner.ElapsedMilliseconds);
            
            
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Goes through the creation interface. The log cannot show whether the entry was created or
    /// already existed, except through the returned entry's text.
    /// </summary>
    public IDataCacheEntry<WorkingDrawingsRegisterTemplateEntries> GetOrAddDataCacheEntry(InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterTemplatesDataCache.GetOrAddDataCacheEntry";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var swInner = Stopwatch.StartNew();
        
        try
        {
            var result = __item4.GetOrAddDataCacheEntry(instanceId);
            swInner.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, swInner.ElapsedMilliseconds);
            
            return result;  
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// A property getter wrapped like a method. It takes no arguments, so its builder stays empty
    /// and the Arguments value in the entry line is blank.
    /// </summary>
    public Type DataId
    {
        get
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterTemplatesDataCache.get_DataId";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var swInner = Stopwatch.StartNew();
            
            try
            {
                var result = __item2.DataId;
                swInner.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, swInner.ElapsedMilliseconds);
                
                return result;  
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Six typed views of the one wrapped object, each assigned once in the constructor and never
    /// replaced afterwards.
    /// </summary>
    private readonly IConcurrentDataCache __item0;
    private readonly IConcurrentDataCache<WorkingDrawingsRegisterTemplateEntries> __item1;
    private readonly IConcurrentDataCacheBase __item2;
    private readonly IConcurrentDataCacheInternal<WorkingDrawingsRegisterTemplateEntries> __item3;
    private readonly IConcurrentDataCacheWithCreation<WorkingDrawingsRegisterTemplateEntries> __item4;
    private readonly IConcurrentSimpleDataCache __item5;
}
