using System;
using System.Diagnostics;

using Eldeza.Interceptors;
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Families;
using Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentCustomFamilyDescriptionCloner: IConcurrentDataPropertyReferenceCloner<IReadOnlyCustomFamilyDescription>, IConcurrentDataPropertyReferenceCloner
	{
		private readonly IConcurrentDataPropertyReferenceCloner __item0;
		private readonly IConcurrentDataPropertyReferenceCloner<IReadOnlyCustomFamilyDescription> __item1;
		private readonly Prisarix.Common.Logging.ILogger _logger;
	
		internal CallLoggerForConcurrentCustomFamilyDescriptionCloner(object __value, Prisarix.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
	
			_logger = logger;
	
			__item0 = (IConcurrentDataPropertyReferenceCloner) __value;
			__item1 = (IConcurrentDataPropertyReferenceCloner<IReadOnlyCustomFamilyDescription>) __value;
	
		}
	
		public IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, IReadOnlyRepositoryObject sourceObject, ICloningSession cloningSession, CloningParameters cloningParameters)
		{
			const string __methodName =
				"Eldeza.ModelsRepository.Objects.Implementation.Families.ConcurrentCustomFamilyDescriptionCloner.CloneObject";
			
			var __argumentNames = new System.Text.StringBuilder();
			
			__argumentNames.Append($"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject destinationOwner = {destinationOwner} ");
			__argumentNames.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
			__argumentNames.Append($"Eldeza.ModelsRepository.Cloning.ICloningSession cloningSession = {cloningSession} ");
			__argumentNames.Append($"Eldeza.Cloning.Data.CloningParameters cloningParameters = {cloningParameters} ");
			
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentNames.ToString());
	
			var __stopWatch = Stopwatch.StartNew();
			
			try
			{
	
		        var __result = __item0.CloneObject(destinationOwner, sourceObject, cloningSession, cloningParameters);
	
		        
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
