/*
 * Wraps one cache object behind the same set of interfaces and logs every call that passes
 * through. On entry it logs the member name and its arguments at Debug level. On return it logs
 * the result, if there is one, and the elapsed milliseconds. On failure it logs the exception at
 * Warning level and rethrows it. The constructor casts the single wrapped object into one field
 * per interface and subscribes to its DataCacheEntryRequested event, so events raised inside are
 * re-raised to handlers added through the proxy. Every member then follows one path: build the
 * argument text, start a stopwatch, call the matching field, stop, log.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

/// <summary>
/// DebuggerStepThrough keeps the debugger from stopping inside these wrapper bodies while stepping,
/// so stepping lands in the wrapped cache instead.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDrawingDataByDwgViewTemplateCache : IConcurrentDataCacheInternal<DrawingDataByDwgViewTemplate>, IConcurrentDataCacheWithCreation<DrawingDataByDwgViewTemplate>, IConcurrentSimpleDataCache
{
	/// <summary>
	/// All six fields hold the same object passed to the constructor, each typed as one interface.
	/// Each member calls through the field whose interface declares it, which also reaches explicit
	/// interface implementations on the wrapped object.
	/// </summary>
	private readonly IConcurrentDataCache __item0;
	private readonly IConcurrentDataCache<DrawingDataByDwgViewTemplate> __item1;
	private readonly IConcurrentDataCacheBase __item2;
	private readonly IConcurrentDataCacheInternal<DrawingDataByDwgViewTemplate> __item3;
	private readonly IConcurrentDataCacheWithCreation<DrawingDataByDwgViewTemplate> __item4;
	private readonly IConcurrentSimpleDataCache __item5;
	/// <summary>
	/// Receives all trace output; the constructor's null check means it is set for the proxy's
	/// whole life.
	/// </summary>
	private readonly ILogger _logger;
	/// <summary>
	/// The proxy's own handler list, reached through the explicit DataCacheEntryRequested accessors
	/// below. It is separate from the wrapped cache's event, which the constructor subscribes to
	/// once with the forwarding method.
	/// </summary>
	private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
	/// <summary>
	/// Adding or removing a handler here changes only the proxy's own list and never the wrapped
	/// cache's subscriptions.
	/// </summary>
	event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<DrawingDataByDwgViewTemplate>.DataCacheEntryRequested
	{
		add
		{
			// Log entries carry the wrapped cache type's name rather than this proxy's, with the
			// add_ and remove_ prefixes used for event accessors.
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCache.add_DataCacheEntryRequested";
			System.Text.StringBuilder arguments = new System.Text.StringBuilder();
			// The handler is rendered by string interpolation, so a null value shows as nothing
			// after the equals sign and a delegate shows its type name.
			arguments.Append( $"{nameof(Eldeza)}.{nameof(Eldeza.ModelsRepository)}.{nameof(Eldeza.ModelsRepository.DataCache)}.{nameof(Eldeza.ModelsRepository.DataCache.Implementation)}.InitializeDataCacheEventHandler? value = {value} " );
			_logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
			// Timing starts after the entry line, so the measured span covers only the delegated
			// work. On an exception no elapsed time is logged.
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// A field-like event combine, which the compiler makes atomic, so concurrent adds
				// and removes do not lose handlers.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
				stopwatch.Stop();
				_logger.Debug( "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds );
			}
			catch ( System.Exception exception )
			{
				_logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
				// A bare throw rethrows the same exception with its original stack trace after the
				// warning, so callers see exactly what was thrown inside.
				throw;
			}
		}

		remove
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCache.remove_DataCacheEntryRequested";
			System.Text.StringBuilder arguments = new System.Text.StringBuilder();
			arguments.Append( $"{nameof(Eldeza)}.{nameof(Eldeza.ModelsRepository)}.{nameof(Eldeza.ModelsRepository.DataCache)}.{nameof(Eldeza.ModelsRepository.DataCache.Implementation)}.InitializeDataCacheEventHandler? value = {value} " );
			_logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Removing a handler that was never added leaves the list unchanged and raises no
				// error.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
				stopwatch.Stop();
				_logger.Debug( "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds );
			}
			catch ( System.Exception exception )
			{
				_logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
				throw;
			}
		}
	}
	/// <summary>
	/// Forwarding target subscribed in the constructor: when the wrapped cache raises its event,
	/// this re-raises it to the proxy's handlers with the same InitializeDataCacheEventArgs
	/// instance.
	/// </summary>
	private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested( InitializeDataCacheEventArgs eventArgs )
	{
		// The null-conditional operator reads the event once, so when there are no handlers, or
		// the last one is removed concurrently, nothing is invoked and nothing throws.
		Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke( eventArgs );
	}

	/// <summary>
	/// Both arguments are checked for null before anything is stored. __value must implement every
	/// interface cast below, or construction fails with InvalidCastException.
	/// </summary>
	internal CallLoggerForConcurrentDrawingDataByDwgViewTemplateCache( object __value, ILogger logger )
	{
		Guard.ThrowIf.Argument.IsNull( __value );
		Guard.ThrowIf.Argument.IsNull( logger );
		_logger = logger;
		__item0 = (IConcurrentDataCache)__value;
		__item1 = (IConcurrentDataCache<DrawingDataByDwgViewTemplate>)__value;
		__item2 = (IConcurrentDataCacheBase)__value;
		__item3 = (IConcurrentDataCacheInternal<DrawingDataByDwgViewTemplate>)__value;
		__item4 = (IConcurrentDataCacheWithCreation<DrawingDataByDwgViewTemplate>)__value;
		__item5 = (IConcurrentSimpleDataCache)__value;
		// This subscription is the only link through which the wrapped cache's
		// DataCacheEntryRequested reaches handlers added to the proxy.
		__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
	}

	/// <summary>
	/// Explicit implementation for the non-generic IConcurrentDataCache, routed to __item0. It logs
	/// under the same method name as the generic overload below, so the log line alone does not
	/// show which overload ran.
	/// </summary>
	IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull( InstanceId instanceId )
	{
		const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCache.GetCacheEntryOrNull";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append( $"{nameof(Eldeza)}.{nameof(Eldeza.ModelsRepository)}.{nameof(Eldeza.ModelsRepository.DataProvider)}.{nameof(Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} " );
		_logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
		System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// A null result is logged and returned unchanged; the proxy adds no fallback.
			Eldeza.ModelsRepository.DataCache.IDataCacheEntry returnValue__item0 = __item0.GetCacheEntryOrNull( instanceId );
			stopwatch.Stop();
			_logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue__item0, stopwatch.ElapsedMilliseconds );
			return returnValue__item0;
		}
		catch ( System.Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
			throw;
		}
	}

	/// <summary>
	/// Generic overload routed through __item1, returning the typed entry. Like the non-generic
	/// one, it passes nulls and exceptions straight through.
	/// </summary>
	public IDataCacheEntry<DrawingDataByDwgViewTemplate> GetCacheEntryOrNull( InstanceId instanceId )
	{
		const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCache.GetCacheEntryOrNull";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append( $"{nameof(Eldeza)}.{nameof(Eldeza.ModelsRepository)}.{nameof(Eldeza.ModelsRepository.DataProvider)}.{nameof(Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} " );
		_logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
		System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.DrawingDataByDwgViewTemplate> returnValue__item1 = __item1.GetCacheEntryOrNull( instanceId );
			stopwatch.Stop();
			_logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue__item1, stopwatch.ElapsedMilliseconds );
			return returnValue__item1;
		}
		catch ( System.Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
			throw;
		}
	}

	/// <summary>
	/// Answered by __item2, the base interface that also supplies DataId.
	/// </summary>
	public bool ContainsDataEntry( InstanceId instanceId )
	{
		const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCache.ContainsDataEntry";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append( $"{nameof(Eldeza)}.{nameof(Eldeza.ModelsRepository)}.{nameof(Eldeza.ModelsRepository.DataProvider)}.{nameof(Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} " );
		_logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
		System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			bool returnValue__item2 = __item2.ContainsDataEntry( instanceId );
			stopwatch.Stop();
			_logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue__item2, stopwatch.ElapsedMilliseconds );
			return returnValue__item2;
		}
		catch ( System.Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
			throw;
		}
	}

	/// <summary>
	/// Goes through __item3. Nothing is returned, so the success line carries only the elapsed
	/// time.
	/// </summary>
	public void EnsureCacheEntryCreated( InstanceId id )
	{
		const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCache.EnsureCacheEntryCreated";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append( $"{nameof(Eldeza)}.{nameof(Eldeza.ModelsRepository)}.{nameof(Eldeza.ModelsRepository.DataProvider)}.{nameof(Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} " );
		_logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
		System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.EnsureCacheEntryCreated( id );
			stopwatch.Stop();
			_logger.Debug( "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds );
		}
		catch ( System.Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
			throw;
		}
	}

	/// <summary>
	/// Both the id and the data are rendered with ToString before __item3.PushData runs. The entry
	/// it returns is logged afterwards.
	/// </summary>
	public IDataCacheEntry<DrawingDataByDwgViewTemplate> PushData( InstanceId id, DrawingDataByDwgViewTemplate dataCache )
	{
		const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCache.PushData";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append( $"{nameof(Eldeza)}.{nameof(Eldeza.ModelsRepository)}.{nameof(Eldeza.ModelsRepository.DataProvider)}.{nameof(Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} " );
		arguments.Append( $"{nameof(Eldeza)}.{nameof(Eldeza.ModelsRepository)}.{nameof(Eldeza.ModelsRepository.DataCache)}.{nameof(Eldeza.ModelsRepository.DataCache.DrawingDataByDwgViewTemplate)} dataCache = {dataCache} " );
		_logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
		System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.DrawingDataByDwgViewTemplate> returnValue__item3 = __item3.PushData( id, dataCache );
			stopwatch.Stop();
			_logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue__item3, stopwatch.ElapsedMilliseconds );
			return returnValue__item3;
		}
		catch ( System.Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
			throw;
		}
	}

	/// <summary>
	/// The argument text is built before __item3.UpdateData runs, so the logged entry and data show
	/// their state before the update.
	/// </summary>
	public void UpdateData( IDataCacheEntry<DrawingDataByDwgViewTemplate> entry, DrawingDataByDwgViewTemplate dataCache )
	{
		const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCache.UpdateData";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append( $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.DrawingDataByDwgViewTemplate> entry = {entry} " );
		arguments.Append( $"{nameof(Eldeza)}.{nameof(Eldeza.ModelsRepository)}.{nameof(Eldeza.ModelsRepository.DataCache)}.{nameof(Eldeza.ModelsRepository.DataCache.DrawingDataByDwgViewTemplate)} dataCache = {dataCache} " );
		_logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
		System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.UpdateData( entry, dataCache );
			stopwatch.Stop();
			_logger.Debug( "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds );
		}
		catch ( System.Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
			throw;
		}
	}

	/// <summary>
	/// This ClearData overload and the one taking an id both go to __item3 and log under one method
	/// name. Only the argument label tells them apart in the log.
	/// </summary>
	public void ClearData( IDataCacheEntry<DrawingDataByDwgViewTemplate> entry )
	{
		const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCache.ClearData";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append( $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.DrawingDataByDwgViewTemplate> entry = {entry} " );
		_logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
		System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.ClearData( entry );
			stopwatch.Stop();
			_logger.Debug( "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds );
		}
		catch ( System.Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
			throw;
		}
	}

	public void ClearData( InstanceId id )
	{
		const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCache.ClearData";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append( $"{nameof(Eldeza)}.{nameof(Eldeza.ModelsRepository)}.{nameof(Eldeza.ModelsRepository.DataProvider)}.{nameof(Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} " );
		_logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
		System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.ClearData( id );
			stopwatch.Stop();
			_logger.Debug( "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds );
		}
		catch ( System.Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
			throw;
		}
	}

	/// <summary>
	/// The context is labelled with typeof(TCallContext), the type argument of this call. The
	/// handler runs inside the timed span, so its own time counts toward the logged milliseconds,
	/// and its exceptions are logged as this method's failure.
	/// </summary>
	public void ForeachDataBasedOn<TCallContext>( InstanceId instanceId, System.Action<TCallContext, IDataCacheEntry<DrawingDataByDwgViewTemplate>> handler, TCallContext callContext )
	{
		const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCache.ForeachDataBasedOn";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append( $"{nameof(Eldeza)}.{nameof(Eldeza.ModelsRepository)}.{nameof(Eldeza.ModelsRepository.DataProvider)}.{nameof(Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} " );
		arguments.Append( $"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.DrawingDataByDwgViewTemplate>> handler = {handler} " );
		arguments.Append( $"{typeof(TCallContext)} {nameof(callContext)} = {callContext} " );
		_logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
		System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.ForeachDataBasedOn( instanceId, handler, callContext );
			stopwatch.Stop();
			_logger.Debug( "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds );
		}
		catch ( System.Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
			throw;
		}
	}

	/// <summary>
	/// The only member routed to __item4, the creation interface. The entry it returns is logged
	/// and returned as is.
	/// </summary>
	public IDataCacheEntry<DrawingDataByDwgViewTemplate> GetOrAddDataCacheEntry( InstanceId instanceId )
	{
		const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCache.GetOrAddDataCacheEntry";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append( $"{nameof(Eldeza)}.{nameof(Eldeza.ModelsRepository)}.{nameof(Eldeza.ModelsRepository.DataProvider)}.{nameof(Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} " );
		_logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
		System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.DrawingDataByDwgViewTemplate> returnValue__item4 = __item4.GetOrAddDataCacheEntry( instanceId );
			stopwatch.Stop();
			_logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue__item4, stopwatch.ElapsedMilliseconds );
			return returnValue__item4;
		}
		catch ( System.Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
			throw;
		}
	}

	/// <summary>
	/// A property getter wrapped the same way. It has no arguments, so the argument text is empty
	/// and the entry line shows only the name.
	/// </summary>
	public Type DataId
	{
		get
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCache.get_DataId";
			System.Text.StringBuilder arguments = new System.Text.StringBuilder();
			_logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				System.Type returnValue__item2 = __item2.DataId;
				stopwatch.Stop();
				_logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue__item2, stopwatch.ElapsedMilliseconds );
				return returnValue__item2;
			}
			catch ( System.Exception exception )
			{
				_logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
				throw;
			}
		}
	}
}
