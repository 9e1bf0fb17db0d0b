using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadCommands.Implementation.Project
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentProjectRelatedCommandNamesProvider
	 : IConcurrentProjectRelatedCommandNamesProvider
	{
		private readonly IConcurrentProjectRelatedCommandNamesProvider __item0;
		private readonly ILogger _logger;
		
		internal CallLoggerForConcurrentProjectRelatedCommandNamesProvider(
		  IConcurrentProjectRelatedCommandNamesProvider __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		
		public IReadOnlySet<string> GetProjectRelatedCommands()
		{
			const string methodName = "Eldeza.CadCommands.Implementation.Project.ConcurrentProjectRelatedCommandNamesProvider.GetProjectRelatedCommands";
			var __sb = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, __sb.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = __item0.GetProjectRelatedCommands();
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}
}
