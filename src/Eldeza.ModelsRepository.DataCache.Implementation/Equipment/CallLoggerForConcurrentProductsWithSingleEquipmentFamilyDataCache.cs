/*
 * Wraps one cache object behind each interface it is cast to and logs every wrapped call. Each
 * member builds a text of its argument values and writes a Debug entry. It then times the
 * delegated call with a Stopwatch and writes a second Debug entry with the return value and the
 * elapsed milliseconds. When the inner call throws, a Warning with the exception is written and
 * the exception is rethrown unchanged. The constructor casts the single wrapped object into six
 * interface-typed fields and hooks the inner DataCacheEntryRequested event so that it reaches
 * handlers added to this wrapper.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.Equipment;
using System.Linq.Expressions;
using Prisarix.Common.Guard;
using System.Diagnostics;
using Prisarix.Common.Logging;
using System.Text;


#nullable enable
namespace Eldeza.ModelsRepository.DataCache.Implementation.Equipment;
#pragma warning disable
/// <summary>
/// Calling through interface-typed fields rather than one object reference lets each member reach
/// the inner object's implementation of that exact interface, explicit implementations included;
/// DebuggerStepThrough makes the debugger step over these wrappers into the inner calls.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductsWithSingleEquipmentFamilyDataCache : IConcurrentDataCacheInternal<IProductsWithSingleEquipmentFamilyData>, IConcurrentDataCacheWithCreation<IProductsWithSingleEquipmentFamilyData>, IConcurrentDataCache<IProductsWithSingleEquipmentFamilyData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
{
    /// <summary>
    /// Reads DataId through the IConcurrentDataCacheBase view; a getter takes no arguments, so the
    /// first entry logs an empty Arguments value.
    /// </summary>
    public Type DataId
    {
        get
        {
            // The logged name is the member of
            // ConcurrentProductsWithSingleEquipmentFamilyDataCache, not of this wrapper, so log
            // lines name the inner cache's member.
            var coreICLTypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Equipment.ConcurrentProductsWithSingleEquipmentFamilyDataCache.get_DataId";
            var args = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", coreICLTypeName, args.ToString());
            // Started after the first log entry, so the measured time covers the delegated call
            // and not the argument logging.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var returnValue = _item2.DataId;
                // Stopped before the second Debug write so that write is excluded;
                // ElapsedMilliseconds is truncated to whole milliseconds, so a call of 0.4 ms logs
                // 0.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", coreICLTypeName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception ex)
            {
                // On failure the stopwatch is never read, so no time is logged; throw; rethrows
                // the same exception with its original stack trace, so callers see the inner
                // cache's failure as it was.
                _logger.Warning("{MethodName} throws {@Exception}", coreICLTypeName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// All six fields reference the same wrapped object, each typed as one interface; the
    /// constructor's casts fill them, and each member calls through the field whose interface
    /// declares it.
    /// </summary>
    private readonly IConcurrentDataCache _item0;
    private readonly IConcurrentDataCache<IProductsWithSingleEquipmentFamilyData> _item1;
    private readonly IConcurrentDataCacheBase _item2;
    private readonly IConcurrentDataCacheInternal<IProductsWithSingleEquipmentFamilyData> _item3;
    private readonly IConcurrentDataCacheWithCreation<IProductsWithSingleEquipmentFamilyData> _item4;
    private readonly IConcurrentSimpleDataCache _item5;
    /// <summary>
    /// Receives the Debug and Warning entries of the wrapped members; it is set once, in the
    /// constructor.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Explicit implementation reached by callers holding IConcurrentDataCache; it calls through
    /// _item0 so that the inner object's own IConcurrentDataCache implementation answers with the
    /// non-generic entry type.
    /// </summary>
    IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
    {
        var coreICLTypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Equipment.ConcurrentProductsWithSingleEquipmentFamilyDataCache.GetCacheEntryOrNull";
        var args = new StringBuilder();
        // Each argument becomes a typed name = value pair with a trailing space, so several
        // arguments run together in one Arguments string.
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", coreICLTypeName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = _item0.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", coreICLTypeName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", coreICLTypeName, ex);
            throw;
        }
    }

    /// <summary>
    /// Public generic overload, bound through _item1; it and the explicit version above log the
    /// same method name, so the log text alone does not tell which interface was used.
    /// </summary>
    public IDataCacheEntry<IProductsWithSingleEquipmentFamilyData> GetCacheEntryOrNull(InstanceId instanceId)
    {
        var coreICLTypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Equipment.ConcurrentProductsWithSingleEquipmentFamilyDataCache.GetCacheEntryOrNull";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", coreICLTypeName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = _item1.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", coreICLTypeName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", coreICLTypeName, ex);
            throw;
        }
    }

    /// <summary>
    /// Goes through _item2, the same IConcurrentDataCacheBase view as DataId; the returned bool
    /// appears as ReturnValue in the second entry.
    /// </summary>
    public bool ContainsDataEntry(InstanceId instanceId)
    {
        var coreICLTypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Equipment.ConcurrentProductsWithSingleEquipmentFamilyDataCache.ContainsDataEntry";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", coreICLTypeName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = _item2.ContainsDataEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", coreICLTypeName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", coreICLTypeName, ex);
            throw;
        }
    }

    /// <summary>
    /// Void members write a second entry without a ReturnValue, only the name and elapsed time;
    /// this member, PushData, UpdateData, both ClearData overloads and ForeachDataBasedOn call
    /// through _item3.
    /// </summary>
    public void EnsureCacheEntryCreated(InstanceId id)
    {
        var coreICLTypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Equipment.ConcurrentProductsWithSingleEquipmentFamilyDataCache.EnsureCacheEntryCreated";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", coreICLTypeName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try{
            _item3.EnsureCacheEntryCreated(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", coreICLTypeName, stopwatch.ElapsedMilliseconds);
        }
        catch(Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", coreICLTypeName, ex);
            throw;
        }
    }

    /// <summary>
    /// Delegates to _item3 and passes back whatever entry the inner cache returns, unchanged.
    /// </summary>
    public IDataCacheEntry<IProductsWithSingleEquipmentFamilyData> PushData(InstanceId id, IProductsWithSingleEquipmentFamilyData dataCache)
    {
        var coreICLTypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Equipment.ConcurrentProductsWithSingleEquipmentFamilyDataCache.PushData";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        // A null dataCache is interpolated as empty text, which leaves nothing after the equals
        // sign in the logged arguments.
        args.Append($"Eldeza.ModelsRepository.DataCache.Equipment.IProductsWithSingleEquipmentFamilyData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", coreICLTypeName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = _item3.PushData(id, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", coreICLTypeName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", coreICLTypeName, ex);
            throw;
        }
    }

    public void UpdateData(IDataCacheEntry<IProductsWithSingleEquipmentFamilyData> entry, IProductsWithSingleEquipmentFamilyData dataCache)
    {
        var coreICLTypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Equipment.ConcurrentProductsWithSingleEquipmentFamilyDataCache.UpdateData";
        var args = new StringBuilder();
        // Both entry and data are logged through their ToString, so how much the log shows depends
        // on those types' ToString output.
        args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Equipment.IProductsWithSingleEquipmentFamilyData> entry = {entry} ");
        args.Append($"Eldeza.ModelsRepository.DataCache.Equipment.IProductsWithSingleEquipmentFamilyData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", coreICLTypeName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try{
            _item3.UpdateData(entry, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", coreICLTypeName, stopwatch.ElapsedMilliseconds);
        }
        catch(Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", coreICLTypeName, ex);
            throw;
        }
    }

    /// <summary>
    /// Both ClearData overloads log the same name; only the argument text, entry versus InstanceId
    /// id, tells them apart in the log.
    /// </summary>
    public void ClearData(IDataCacheEntry<IProductsWithSingleEquipmentFamilyData> entry)
    {
        var coreICLTypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Equipment.ConcurrentProductsWithSingleEquipmentFamilyDataCache.ClearData";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Equipment.IProductsWithSingleEquipmentFamilyData> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", coreICLTypeName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try{
            _item3.ClearData(entry);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", coreICLTypeName, stopwatch.ElapsedMilliseconds);
        }
        catch(Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", coreICLTypeName, ex);
            throw;
        }
    }

    /// <summary>
    /// Takes an id instead of an entry object and forwards it through the same _item3 view.
    /// </summary>
    public void ClearData(InstanceId id)
    {
        var coreICLTypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Equipment.ConcurrentProductsWithSingleEquipmentFamilyDataCache.ClearData";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", coreICLTypeName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try{
            _item3.ClearData(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", coreICLTypeName, stopwatch.ElapsedMilliseconds);
        }
        catch(Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", coreICLTypeName, ex);
            throw;
        }
    }

    /// <summary>
    /// handler and callContext reach the inner cache untouched; any time the inner call spends
    /// running handler counts in the logged milliseconds, and an exception thrown out of it is
    /// logged here as a Warning.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<IProductsWithSingleEquipmentFamilyData>> handler, TCallContext callContext)
    {
        var coreICLTypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Equipment.ConcurrentProductsWithSingleEquipmentFamilyDataCache.ForeachDataBasedOn";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        // A delegate's ToString yields its type name, so this records the handler's delegate type
        // rather than its target method.
        args.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Equipment.IProductsWithSingleEquipmentFamilyData>> handler = {handler} ");
        // typeof(TCallContext) is the runtime type argument: with TCallContext = int and
        // callContext 5, the text reads System.Int32 callContext = 5.
        args.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", coreICLTypeName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try{
            _item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", coreICLTypeName, stopwatch.ElapsedMilliseconds);
        }
        catch(Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", coreICLTypeName, ex);
            throw;
        }
    }

    /// <summary>
    /// Routed through _item4, the IConcurrentDataCacheWithCreation view; whatever entry the inner
    /// cache returns, found or newly added, is passed back and logged.
    /// </summary>
    public IDataCacheEntry<IProductsWithSingleEquipmentFamilyData> GetOrAddDataCacheEntry(InstanceId instanceId)
    {
        var coreICLTypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Equipment.ConcurrentProductsWithSingleEquipmentFamilyDataCache.GetOrAddDataCacheEntry";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", coreICLTypeName, args.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = _item4.GetOrAddDataCacheEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", coreICLTypeName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", coreICLTypeName, ex);
            throw;
        }
    }

    /// <summary>
    /// Backing delegate for handlers added through the interface event below; ForwardEvents raises
    /// it, so these handlers never subscribe to the inner cache directly.
    /// </summary>
    private event InitializeDataCacheEventHandler DataCacheEntryRequested;
    /// <summary>
    /// Explicit interface event whose add and remove log and time the change to the private event
    /// above, not to the inner cache's event.
    /// </summary>
    event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IProductsWithSingleEquipmentFamilyData>.DataCacheEntryRequested
    {
        add
        {
            var coreICLTypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Equipment.ConcurrentProductsWithSingleEquipmentFamilyDataCache.add_DataCacheEntryRequested";
            var args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", coreICLTypeName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Adding the same handler twice makes it run twice per forwarded event; each
                // remove takes away one occurrence.
                this.DataCacheEntryRequested += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", coreICLTypeName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", coreICLTypeName, ex);
                throw;
            }
        }
        remove
        {
            var coreICLTypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Equipment.ConcurrentProductsWithSingleEquipmentFamilyDataCache.remove_DataCacheEntryRequested";
            var args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", coreICLTypeName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.DataCacheEntryRequested -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", coreICLTypeName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", coreICLTypeName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Relays an event raised by the inner cache to this wrapper's handlers with the same eventArgs
    /// object; with no handlers the null-conditional call does nothing, and a handler's exception
    /// propagates back to the inner cache's raising code.
    /// </summary>
    private void ForwardEvents(InitializeDataCacheEventArgs eventArgs)
    {
        DataCacheEntryRequested?.Invoke(eventArgs);
    }


    /// <summary>
    /// Every cast must succeed, so __value must implement all six interfaces; otherwise an
    /// InvalidCastException is thrown partway through, after _logger is already set.
    /// </summary>
    internal CallLoggerForConcurrentProductsWithSingleEquipmentFamilyDataCache(object __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _item0 = (IConcurrentDataCache)__value;
        _item1 = (IConcurrentDataCache<IProductsWithSingleEquipmentFamilyData>)__value;
        _item2 = (IConcurrentDataCacheBase)__value;
        _item3 = (IConcurrentDataCacheInternal<IProductsWithSingleEquipmentFamilyData>)__value;
        _item4 = (IConcurrentDataCacheWithCreation<IProductsWithSingleEquipmentFamilyData>)__value;
        _item5 = (IConcurrentSimpleDataCache)__value;
        // Subscribed last, after _item3 is set; the inner event now holds a delegate to this
        // wrapper, which keeps the wrapper reachable for as long as the inner object is.
        this._item3.DataCacheEntryRequested += this.ForwardEvents;
    }
    #pragma warning restore
}
