using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadCommands.Implementation.Project
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForProjectCommandRegister : IDisposable
	{
		private readonly IDisposable __item0;
		private readonly ILogger _logger;
		
		internal CallLoggerForProjectCommandRegister(IDisposable __value,
		  ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		
		public void Dispose()
		{
			const string methodName = "Eldeza.CadCommands.Implementation.Project.ProjectCommandRegister.Dispose";
			var __sb = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, __sb.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				__item0.Dispose();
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
}
