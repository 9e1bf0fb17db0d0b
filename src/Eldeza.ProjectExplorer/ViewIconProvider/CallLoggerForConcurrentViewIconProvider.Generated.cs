/*
 * Logging proxy around an IConcurrentViewIconProvider. Each GetIcon call writes a debug entry with
 * the argument text, forwards to the wrapped provider, and logs the returned bitmap with the
 * elapsed milliseconds. If the wrapped provider throws, it logs a warning with the exception and
 * rethrows, so callers see the same exception as without the proxy.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
namespace Eldeza.ProjectExplorer.ViewIconProvider
{
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForConcurrentViewIconProvider : global::Eldeza.Product.Gui.IConcurrentViewIconProvider
	{
		readonly global::Eldeza.Product.Gui.IConcurrentViewIconProvider __item0;
		readonly ILogger _logger;
		internal CallLoggerForConcurrentViewIconProvider(
			global::Eldeza.Product.Gui.IConcurrentViewIconProvider __value,
			ILogger logger)
		{
			global::Guard.ThrowIf.Argument.IsNull(__value);
			global::Guard.ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			__item0 = __value;
		}
		/// <inheritdoc/>
		public global::System.Drawing.Bitmap GetIcon(
			global::Eldeza.ModelsRepository.DataCache.ProductViews.IViewData view,
			global::Eldeza.ModelsRepository.BasicData.CategoryName categoryName)
		{
			// Names the wrapped implementation, not this proxy, so log entries read as calls to
			// ConcurrentViewIconProvider.GetIcon.
			const string methodName = "Eldeza.ProjectExplorer.ViewIconProvider.ConcurrentViewIconProvider.GetIcon";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataCache.ProductViews.IViewData view = {view} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.CategoryName categoryName = {categoryName} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			// Started after the "is called" entry is written, so the elapsed time covers only the
			// forwarded call.
			var watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var returnValue = __item0.GetIcon(view, categoryName);
				watch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				// No return entry is written on failure. The bare throw rethrows the same
				// exception object with its original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}
}
