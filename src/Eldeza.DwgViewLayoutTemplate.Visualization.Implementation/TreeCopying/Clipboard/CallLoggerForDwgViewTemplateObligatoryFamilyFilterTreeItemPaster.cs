/*
 * Wraps one paster object so that each call to CanPasteIn, PasteIn, TryGetCopyThatWouldBePastedTo
 * or the TreeItemType getter is logged and timed, then forwarded to it. Every member follows the
 * same path: write a debug entry with the name and argument, start a stopwatch, call the wrapped
 * paster, stop timing and log the outcome. A thrown exception is logged as a warning and rethrown
 * unchanged, so callers observe the same results and failures as with the bare paster. No state
 * changes after construction, so calls need no order.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard;
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForDwgViewTemplateObligatoryFamilyFilterTreeItemPaster : Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster, Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem>
{
	/// <summary>
	/// Holds the same object as __item1, cast to IDwgViewTemplateTreeItemPaster; the members here
	/// forward through __item1.
	/// </summary>
	private readonly Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster __item0;
	private readonly Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem> __item1;
	private readonly Prisarix.Common.Logging.ILogger _logger;
	/// <summary>
	/// The constructor requires non-null arguments; without the checks a null value would pass both
	/// casts and fail only later, at the first forwarded call.
	/// </summary>
	internal CallLoggerForDwgViewTemplateObligatoryFamilyFilterTreeItemPaster(object __value, Prisarix.Common.Logging.ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull((object?)__value, "__value");
		Guard.ThrowIf.Argument.IsNull((object?)logger, "logger");
		_logger = logger;
		// A hard cast, so an object missing this interface throws InvalidCastException here rather
		// than later.
		__item0 = (Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster)__value;
		__item1 = (Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem>)__value;
	}
	public bool CanPasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
	{
		// The name logged is that of the wrapped paster's method,
		// DwgViewTemplateObligatoryFamilyFilterTreeItemPaster.CanPasteIn.
		var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateObligatoryFamilyFilterTreeItemPaster.CanPasteIn";
		var ____Arguments_StringBuilder = new System.Text.StringBuilder();
		// The argument text comes from interpolation, which calls treeItem's ToString; a null
		// treeItem leaves nothing after the equals sign.
		____Arguments_StringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");
		Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", ____MethodName, ____Arguments_StringBuilder.ToString());
		var ____Stopwatch = new global::System.Diagnostics.Stopwatch();
		// Started after the entry log, so the logged time covers only the wrapped call.
		____Stopwatch.Start();
		try
		{
			var ____Result = __item1.CanPasteIn(treeItem);
			____Stopwatch.Stop();
			// ElapsedMilliseconds drops fractions: 0.4 ms logs as 0, 250.7 ms as 250. Writing this
			// entry inside the try means a logging failure here is also logged as a warning and
			// rethrown.
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ____MethodName, ____Result, ____Stopwatch.ElapsedMilliseconds);
			return ____Result;
		}
		catch (global::System.Exception ____Exception)
		{
			// The stopwatch is not stopped on this path, and no elapsed time is logged for a
			// failing call.
			Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", ____MethodName, ____Exception);
			throw;
		}
	}
	public void PasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
	{
		var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateObligatoryFamilyFilterTreeItemPaster.PasteIn";
		var ____Arguments_StringBuilder = new System.Text.StringBuilder();
		____Arguments_StringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");
		Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", ____MethodName, ____Arguments_StringBuilder.ToString());
		var ____Stopwatch = new global::System.Diagnostics.Stopwatch();
		____Stopwatch.Start();
		try
		{
			__item1.PasteIn(treeItem);
			____Stopwatch.Stop();
			// With no return value, only the elapsed time is logged.
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", ____MethodName, ____Stopwatch.ElapsedMilliseconds);
		}
		catch (global::System.Exception ____Exception)
		{
			Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", ____MethodName, ____Exception);
			throw;
		}
	}
	public bool TryGetCopyThatWouldBePastedTo(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem destinationTreeItem, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem copiedTreeItem)
	{
		var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateObligatoryFamilyFilterTreeItemPaster.TryGetCopyThatWouldBePastedTo";
		var ____Arguments_StringBuilder = new System.Text.StringBuilder();
		____Arguments_StringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem destinationTreeItem = {destinationTreeItem} ");
		Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", ____MethodName, ____Arguments_StringBuilder.ToString());
		var ____Stopwatch = new global::System.Diagnostics.Stopwatch();
		____Stopwatch.Start();
		try
		{
			// Only the bool result is logged; copiedTreeItem passes through from the wrapped
			// paster unlogged and, by MaybeNullWhen(false), may be null when false is returned.
			var ____Result = __item1.TryGetCopyThatWouldBePastedTo(destinationTreeItem, out copiedTreeItem);
			____Stopwatch.Stop();
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ____MethodName, ____Result, ____Stopwatch.ElapsedMilliseconds);
			return ____Result;
		}
		catch (global::System.Exception ____Exception)
		{
			Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", ____MethodName, ____Exception);
			throw;
		}
	}
	public global::System.Type TreeItemType
	{
		get
		{
			var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateObligatoryFamilyFilterTreeItemPaster.get_TreeItemType";
			var ____Arguments_StringBuilder = new System.Text.StringBuilder();
			// Properties have no arguments, so the argument text is empty; get_TreeItemType is the
			// accessor's runtime method name.
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", ____MethodName, ____Arguments_StringBuilder.ToString());
			var ____Stopwatch = new global::System.Diagnostics.Stopwatch();
			____Stopwatch.Start();
			try
			{
				var ____Result = __item1.TreeItemType;
				____Stopwatch.Stop();
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ____MethodName, ____Result, ____Stopwatch.ElapsedMilliseconds);
				return ____Result;
			}
			catch (global::System.Exception ____Exception)
			{
				Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", ____MethodName, ____Exception);
				throw;
			}
		}
	}
}
