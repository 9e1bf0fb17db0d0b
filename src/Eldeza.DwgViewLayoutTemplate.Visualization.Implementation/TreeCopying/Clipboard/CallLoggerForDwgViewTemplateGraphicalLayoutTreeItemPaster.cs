/*
 * Wraps one paster object and forwards its four members, CanPasteIn, PasteIn,
 * TryGetCopyThatWouldBePastedTo and the TreeItemType getter, to it, with log entries around every
 * call. Each member logs its name and argument text at debug level, times the forwarded call with
 * a stopwatch, then logs the result and elapsed milliseconds. If the call throws, the member logs
 * a warning with the exception and rethrows it. Beyond the wrapped object and the logger there is
 * no shared state, so calls may come in any order.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard;
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForDwgViewTemplateGraphicalLayoutTreeItemPaster : Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster, Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem>
{
	/// <summary>
	/// The same object as __item1, seen through the IDwgViewTemplateTreeItemPaster interface; every
	/// member below calls through __item1 instead.
	/// </summary>
	private readonly Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster __item0;
	private readonly Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem> __item1;
	private readonly Prisarix.Common.Logging.ILogger _logger;
	/// <summary>
	/// Takes the paster as a plain object and casts it to both interfaces, so an object that
	/// implements only one of them makes construction throw an InvalidCastException. A null paster
	/// would pass both casts, because casting null to an interface gives null, so the guard calls
	/// are what reject it here.
	/// </summary>
	internal CallLoggerForDwgViewTemplateGraphicalLayoutTreeItemPaster(object __value, Prisarix.Common.Logging.ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull((object?)__value, "__value");
		Guard.ThrowIf.Argument.IsNull((object?)logger, "logger");
		_logger = logger;
		__item0 = (Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster)__value;
		__item1 = (Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem>)__value;
	}
	public bool CanPasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
	{
		// The logged name is the wrapped paster's full method name, not this wrapper's, so log
		// entries read as calls on DwgViewTemplateGraphicalLayoutTreeItemPaster.
		var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateGraphicalLayoutTreeItemPaster.CanPasteIn";
		var ____Arguments_StringBuilder = new System.Text.StringBuilder();
		// The argument is formatted by string interpolation, which uses its ToString; a null
		// treeItem prints as nothing after the equals sign. The text is built even when debug
		// logging is off.
		____Arguments_StringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");
		Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", ____MethodName, ____Arguments_StringBuilder.ToString());
		// Timing starts after the entry log, so only the forwarded call is measured.
		var ____Stopwatch = new global::System.Diagnostics.Stopwatch();
		____Stopwatch.Start();
		try
		{
			var ____Result = __item1.CanPasteIn(treeItem);
			____Stopwatch.Stop();
			// ElapsedMilliseconds is truncated to whole milliseconds: a call of 0.8 ms logs 0, and
			// one of 12.6 ms logs 12. This log call is inside the try, so an exception it throws
			// is also reported as a warning for the method and then rethrown.
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ____MethodName, ____Result, ____Stopwatch.ElapsedMilliseconds);
			return ____Result;
		}
		catch (global::System.Exception ____Exception)
		{
			// On failure the stopwatch is left running and no time is logged; the bare throw
			// rethrows the original exception with its stack trace intact.
			Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", ____MethodName, ____Exception);
			throw;
		}
	}
	public void PasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
	{
		var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateGraphicalLayoutTreeItemPaster.PasteIn";
		var ____Arguments_StringBuilder = new System.Text.StringBuilder();
		____Arguments_StringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");
		Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", ____MethodName, ____Arguments_StringBuilder.ToString());
		var ____Stopwatch = new global::System.Diagnostics.Stopwatch();
		____Stopwatch.Start();
		try
		{
			__item1.PasteIn(treeItem);
			____Stopwatch.Stop();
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
		var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateGraphicalLayoutTreeItemPaster.TryGetCopyThatWouldBePastedTo";
		var ____Arguments_StringBuilder = new System.Text.StringBuilder();
		____Arguments_StringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem destinationTreeItem = {destinationTreeItem} ");
		Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", ____MethodName, ____Arguments_StringBuilder.ToString());
		var ____Stopwatch = new global::System.Diagnostics.Stopwatch();
		____Stopwatch.Start();
		try
		{
			// The out value comes straight from the wrapped paster and is not logged, only the
			// bool is; by MaybeNullWhen(false), callers must treat copiedTreeItem as possibly null
			// when false is returned.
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
			var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateGraphicalLayoutTreeItemPaster.get_TreeItemType";
			var ____Arguments_StringBuilder = new System.Text.StringBuilder();
			// A getter has no arguments, so the builder stays empty and the entry logs an empty
			// argument text; get_TreeItemType is the runtime name of the property's accessor.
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
