using System;
using System.Diagnostics;

using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Implementation;
using Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForFamilyHelper: IFamilyHelper
	{
		private readonly IFamilyHelper __item0;
		private readonly Prisarix.Common.Logging.ILogger _logger;
	
		internal CallLoggerForFamilyHelper(IFamilyHelper __value, Prisarix.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
	
			_logger = logger;
	
			__item0 = __value;
	
		}
	
		public FamilyFacadeId GetFamilyFacadeId(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess)
		{
			const string __methodName =
				"Eldeza.ModelsRepository.Objects.Implementation.Families.FamilyHelper.GetFamilyFacadeId";
			
			var __argumentNames = new System.Text.StringBuilder();
			
			__argumentNames.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
			__argumentNames.Append($"Eldeza.ModelsRepository.Connection.IRepositoryConnectionDataAccess dataAccess = {dataAccess} ");
			
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentNames.ToString());
	
			var __stopWatch = Stopwatch.StartNew();
			
			try
			{
	
		        var __result = __item0.GetFamilyFacadeId(familyId, dataAccess);
	
		        
		        __stopWatch.Stop();
		        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
		        
		        return __result;
			}
			catch(Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
				throw;
			}
		}
	
		public bool TryGetFamilyOwnerKind(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess, out FamilyOwnerKind familyOwnerKind)
		{
			const string __methodName =
				"Eldeza.ModelsRepository.Objects.Implementation.Families.FamilyHelper.TryGetFamilyOwnerKind";
			
			var __argumentNames = new System.Text.StringBuilder();
			
			__argumentNames.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
			__argumentNames.Append($"Eldeza.ModelsRepository.Connection.IRepositoryConnectionDataAccess dataAccess = {dataAccess} ");
			
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentNames.ToString());
	
			var __stopWatch = Stopwatch.StartNew();
			
			try
			{
	
		        var __result = __item0.TryGetFamilyOwnerKind(familyId, dataAccess, out familyOwnerKind);
	
		        
		        __stopWatch.Stop();
		        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
		        
		        return __result;
			}
			catch(Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
				throw;
			}
		}
	
		public bool TryGetFamilyOwner(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess, out OneOfFamilyOwners familyOwner)
		{
			const string __methodName =
				"Eldeza.ModelsRepository.Objects.Implementation.Families.FamilyHelper.TryGetFamilyOwner";
			
			var __argumentNames = new System.Text.StringBuilder();
			
			__argumentNames.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
			__argumentNames.Append($"Eldeza.ModelsRepository.Connection.IRepositoryConnectionDataAccess dataAccess = {dataAccess} ");
			
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentNames.ToString());
	
			var __stopWatch = Stopwatch.StartNew();
			
			try
			{
	
		        var __result = __item0.TryGetFamilyOwner(familyId, dataAccess, out familyOwner);
	
		        
		        __stopWatch.Stop();
		        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
		        
		        return __result;
			}
			catch(Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
				throw;
			}
		}
	
	}
}
