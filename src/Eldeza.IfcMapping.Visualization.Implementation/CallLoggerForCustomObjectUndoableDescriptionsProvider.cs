/*
 * Logging decorator for a generic description provider. GetOrAddObjectDescription logs its
 * argument at Debug, forwards to the wrapped provider, then logs the returned description with
 * elapsed milliseconds; on failure it logs at Warning and rethrows. The type parameter carries the
 * same INotifyPropertyChanged constraint as the wrapped interface.
 */
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

#nullable enable
namespace Eldeza.IfcMapping.Visualization.Implementation
{
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForCustomObjectUndoableDescriptionsProvider<TItem> : ICustomObjectUndoableDescriptionsProvider<TItem> where TItem : INotifyPropertyChanged
	{
		private readonly ICustomObjectUndoableDescriptionsProvider<TItem> __item0;
		private readonly ILogger _logger;
		
		internal CallLoggerForCustomObjectUndoableDescriptionsProvider(ICustomObjectUndoableDescriptionsProvider<TItem> __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value);
			Guard.ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			__item0 = __value;
		}
		public Eldeza.PropertyPage.Interfaces.ObjectDescription GetOrAddObjectDescription(TItem item)
		{
			// The label keeps the literal <TItem> text, so entries from different closed generic
			// types share one method name.
			var methodName = "Eldeza.IfcMapping.Visualization.Implementation.CustomObjectUndoableDescriptionsProvider<TItem>.GetOrAddObjectDescription";
			var arguments = new StringBuilder();
			// typeof(TItem) supplies the actual type, so for a closed type Foo in namespace Bar
			// the text reads Bar.Foo item = followed by the item's ToString.
			arguments.Append($"{typeof(TItem)} item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var result = __item0.GetOrAddObjectDescription(item);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
    }
}
