namespace Eldeza.ModelsRepository.DataCache.Implementation;
using System;
using System.Text;
using System.Diagnostics;
using System.Linq;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.Constructions;

[InterceptorProxyClass]
[DebuggerStepThroughAttribute]
internal sealed class CallLoggerForConcurrentProductConstructionBindingsOutsideTreeDataCache :
	IConcurrentDataCacheInternal<ProductConstructionBindingsOutsideTreeData>,
	IConcurrentDataCacheWithCreation<ProductConstructionBindingsOutsideTreeData>,
	IConcurrentDataCache<ProductConstructionBindingsOutsideTreeData>,
	IConcurrentDataCacheBase,
	IConcurrentSimpleDataCache, 
	IConcurrentDataCache
{
	private readonly IConcurrentDataCache __item0;

	private readonly IConcurrentDataCache<ProductConstructionBindingsOutsideTreeData> __item1;

	private readonly IConcurrentDataCacheBase __item2;

	private readonly IConcurrentDataCacheInternal<ProductConstructionBindingsOutsideTreeData> __item3;

	private readonly IConcurrentDataCacheWithCreation<ProductConstructionBindingsOutsideTreeData> __item4;

	private readonly IConcurrentSimpleDataCache __item5;


	private readonly ILogger? _logger;
	private event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
	event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<ProductConstructionBindingsOutsideTreeData>.DataCacheEntryRequested
	{
		add
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionBindingsOutsideTreeDataCache.add_DataCacheEntryRequested";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

			_logger?.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
				
			}
			catch (Exception e)
			{
				_logger?.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}		}
		remove
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionBindingsOutsideTreeDataCache.remove_DataCacheEntryRequested";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

			_logger?.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
				
			}
			catch (Exception e)
			{
				_logger?.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}		}
	}
	

	private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
	{
		Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
	}
	

	internal CallLoggerForConcurrentProductConstructionBindingsOutsideTreeDataCache(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		_logger = logger;
		__item0 = (IConcurrentDataCache)__value;
		__item1 = (IConcurrentDataCache<ProductConstructionBindingsOutsideTreeData>)__value;
		__item2 = (IConcurrentDataCacheBase)__value;
		__item3 = (IConcurrentDataCacheInternal<ProductConstructionBindingsOutsideTreeData>)__value;
		__item4 = (IConcurrentDataCacheWithCreation<ProductConstructionBindingsOutsideTreeData>)__value;
		__item5 = (IConcurrentSimpleDataCache)__value;
		__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
	}


	IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionBindingsOutsideTreeDataCache.GetCacheEntryOrNull";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

		_logger?.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			var result = __item0.GetCacheEntryOrNull(instanceId);
			sw.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
			
			return result!;
		}
		catch (Exception e)
		{
			_logger?.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}

	

	public IDataCacheEntry<ProductConstructionBindingsOutsideTreeData> GetCacheEntryOrNull(InstanceId instanceId)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionBindingsOutsideTreeDataCache.GetCacheEntryOrNull";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

		_logger?.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			var result = __item1.GetCacheEntryOrNull(instanceId);
			sw.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
			
			return result!;
		}
		catch (Exception e)
		{
			_logger?.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}
	

	public bool ContainsDataEntry(InstanceId instanceId)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionBindingsOutsideTreeDataCache.ContainsDataEntry";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

		_logger?.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			var result = __item2.ContainsDataEntry(instanceId);
			sw.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
			
			return result!;
		}
		catch (Exception e)
		{
			_logger?.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}
	

	public void EnsureCacheEntryCreated(InstanceId id)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionBindingsOutsideTreeDataCache.EnsureCacheEntryCreated";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

		_logger?.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			__item3.EnsureCacheEntryCreated(id);
			sw.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
			
		}
		catch (Exception e)
		{
			_logger?.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}
	

	public IDataCacheEntry<ProductConstructionBindingsOutsideTreeData> PushData(InstanceId id, ProductConstructionBindingsOutsideTreeData dataCache)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionBindingsOutsideTreeDataCache.PushData";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		arguments.Append($"Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionBindingsOutsideTreeData dataCache = {dataCache} ");

		_logger?.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			var result = __item3.PushData(id, dataCache);
			sw.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
			
			return result!;
		}
		catch (Exception e)
		{
			_logger?.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}
	

	public void UpdateData(IDataCacheEntry<ProductConstructionBindingsOutsideTreeData> entry, ProductConstructionBindingsOutsideTreeData dataCache)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionBindingsOutsideTreeDataCache.UpdateData";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionBindingsOutsideTreeData> entry = {entry} ");
		arguments.Append($"Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionBindingsOutsideTreeData dataCache = {dataCache} ");

		_logger?.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			__item3.UpdateData(entry, dataCache);
			sw.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
			
		}
		catch (Exception e)
		{
			_logger?.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}
	

	public void ClearData(IDataCacheEntry<ProductConstructionBindingsOutsideTreeData> entry)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionBindingsOutsideTreeDataCache.ClearData";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionBindingsOutsideTreeData> entry = {entry} ");

		_logger?.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			__item3.ClearData(entry);
			sw.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
			
		}
		catch (Exception e)
		{
			_logger?.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}
	

	public void ClearData(InstanceId id)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionBindingsOutsideTreeDataCache.ClearData";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

		_logger?.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			__item3.ClearData(id);
			sw.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
			
		}
		catch (Exception e)
		{
			_logger?.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}
	

	public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<ProductConstructionBindingsOutsideTreeData>> handler, TCallContext callContext)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionBindingsOutsideTreeDataCache.ForeachDataBasedOn";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionBindingsOutsideTreeData>> handler = {handler} ");
		arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");

		_logger?.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
			sw.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
			
		}
		catch (Exception e)
		{
			_logger?.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}
	

	public IDataCacheEntry<ProductConstructionBindingsOutsideTreeData> GetOrAddDataCacheEntry(InstanceId instanceId)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionBindingsOutsideTreeDataCache.GetOrAddDataCacheEntry";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

		_logger?.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			var result = __item4.GetOrAddDataCacheEntry(instanceId);
			sw.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
			
			return result!;
		}
		catch (Exception e)
		{
			_logger?.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}
	

	public Type DataId
	{
		get
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionBindingsOutsideTreeDataCache.get_DataId";
			var arguments = new StringBuilder();

			_logger?.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				var result = __item2.DataId;
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
				
				return result!;
			}
			catch (Exception e)
			{
				_logger?.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
	}


}
