/*
 * Wraps an IIfcImportMaskProvider and passes TryProvide through to it, adding logging. Before the
 * call it writes a Debug entry listing the owner window and tree item as text. It times the inner
 * call and afterwards logs the returned flag with the elapsed milliseconds. The out mask is passed
 * through to the caller but not logged.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows;
using Eldeza.Interceptors;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForIfcImportMaskProvider : IIfcImportMaskProvider {
	private readonly IIfcImportMaskProvider __item0;
	private readonly ILogger _logger;
	internal CallLoggerForIfcImportMaskProvider(IIfcImportMaskProvider __value, ILogger logger) {
		__value.ThrowIfNull("__value");
		logger.ThrowIfNull("logger");
		_logger = logger;
		__item0 = __value;
	}

	public bool TryProvide(Window ownerWindow, IIfcMappingProfilePropertyTranslationRuleTreeItem treeItem, out IfcImportMaskOfTreeItem mask) {
		var methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskProvider.TryProvide";
		var builder = new StringBuilder();
		// Interpolating a null owner window yields an empty value in the text rather than
		// throwing.
		_ = builder.Append($"System.Windows.Window? ownerWindow = {ownerWindow} ");
		_ = builder.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfilePropertyTranslationRuleTreeItem treeItem = {treeItem} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
		var stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try {
			bool __return_value = __item0.TryProvide(ownerWindow, treeItem, out mask);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __return_value, stopwatch.ElapsedMilliseconds);
			return __return_value;
		} catch (Exception __exception_0) {
			_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception_0);
			throw;
		}
	}
}
