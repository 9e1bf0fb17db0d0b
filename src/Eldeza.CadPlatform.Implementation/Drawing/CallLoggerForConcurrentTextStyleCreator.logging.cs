/*
 * Logs each CreateTextStyles call on a wrapped text style creator. It records the entry, then the
 * elapsed milliseconds on success or a warning before rethrowing any exception.
 */
using System;
using Eldeza.CadPlatform.Drawing;
using Prisarix.Common.Logging;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadPlatform.Implementation.Drawing
{
	using Eldeza.Interceptors;

	#region ConcurrentTextStyleCreator
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentTextStyleCreator : IConcurrentTextStyleCreator
	{
		private readonly IConcurrentTextStyleCreator __item0;

		private readonly ILogger _logger;

		internal CallLoggerForConcurrentTextStyleCreator(IConcurrentTextStyleCreator __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}

		public void CreateTextStyles(OpenCadObjectService openCadObjectService, CadDatabaseCookie database)
		{
			var _MethodName = "Eldeza.CadPlatform.Implementation.Drawing.ConcurrentTextStyleCreator.CreateTextStyles";
			var sb = new StringBuilder();
			// The service argument is never formatted: a fixed text is written in its place, and
			// only the database cookie is rendered through ToString.
			sb.Append($"Prisarix.CadInterop.Services.OpenCadObjectService {nameof(openCadObjectService)} = RefLike type without ToString() method ");
			sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie {nameof(database)} = {database} ");
			_logger.Debug("{MethodName} is called {Arguments}", _MethodName, sb.ToString());

			var sw = Stopwatch.StartNew();
			try
			{
				// Both arguments are passed on unchanged, and nothing is returned, so the success
				// entry carries only the time.
				__item0.CreateTextStyles(openCadObjectService, database);
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _MethodName, sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				// The exception is then rethrown by throw;, which keeps its original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", _MethodName, ex);
				throw;
			}
		}
	}
	#endregion
}
