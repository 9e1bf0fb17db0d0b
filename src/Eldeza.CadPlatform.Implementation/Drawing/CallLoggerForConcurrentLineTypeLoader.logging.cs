/*
 * Logs each TryLoadLineTypes call on a wrapped line type loader. It records the database cookie on
 * entry and the returned flag with elapsed milliseconds on success. On failure it writes a warning
 * with the exception, which is then rethrown.
 */
using System;
using Eldeza.CadPlatform.Drawing;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadPlatform.Implementation.Drawing
{
	using Eldeza.Interceptors;

	#region ConcurrentLineTypeLoader
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentLineTypeLoader : IConcurrentLineTypeLoader
	{
		private readonly IConcurrentLineTypeLoader __item0;

		private readonly ILogger _logger;

		/// <summary>
		/// Unlike the two-interface wrappers, this one takes the loader already typed, so no cast
		/// can fail here.
		/// </summary>
		internal CallLoggerForConcurrentLineTypeLoader(IConcurrentLineTypeLoader __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}

		public bool TryLoadLineTypes(CadDatabaseCookie database)
		{
			var _MethodName = "Eldeza.CadPlatform.Implementation.Drawing.ConcurrentLineTypeLoader.TryLoadLineTypes";
			var sb = new StringBuilder();
			sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie {nameof(database)} = {database} ");
			_logger.Debug("{MethodName} is called {Arguments}", _MethodName, sb.ToString());

			var sw = Stopwatch.StartNew();
			try
			{
				var ReturnValueVariable = __item0.TryLoadLineTypes(database);
				sw.Stop();
				// Logging the flag makes a false result visible without changing what the caller
				// receives.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _MethodName, ReturnValueVariable, sw.ElapsedMilliseconds);
				return ReturnValueVariable;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", _MethodName, ex);
				throw;
			}
		}
	}
	#endregion
}
