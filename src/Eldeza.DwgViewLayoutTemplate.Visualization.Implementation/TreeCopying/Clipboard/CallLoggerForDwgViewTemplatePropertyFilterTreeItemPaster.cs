/*
 * Adds debug logging and timing around a wrapped paster, forwarding CanPasteIn, PasteIn,
 * TryGetCopyThatWouldBePastedTo and the TreeItemType getter to it unchanged. For each call it logs
 * the member name with its argument, measures the forwarded call, and logs the result and elapsed
 * milliseconds. Exceptions from the wrapped paster, or from the completion log, are logged as
 * warnings and rethrown as they are. The wrapper adds no state of its own beyond the wrapped
 * object and the logger, so members may be called in any order.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard;
/// <summary>
/// DebuggerStepThrough stops the debugger from breaking inside this class while stepping.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForDwgViewTemplatePropertyFilterTreeItemPaster : Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster, Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem>
{
	private readonly Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster __item0;
	/// <summary>
	/// All forwarding below goes through this view of the wrapped object.
	/// </summary>
	private readonly Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem> __item1;
	private readonly Prisarix.Common.Logging.ILogger _logger;
	/// <summary>
	/// Takes an untyped object and casts it to both interfaces, so it must implement both or
	/// construction throws. The guards reject null first, since a null would otherwise pass both
	/// casts.
	/// </summary>
	internal CallLoggerForDwgViewTemplatePropertyFilterTreeItemPaster(object __value, Prisarix.Common.Logging.ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull((object?)__value, "__value");
		Guard.ThrowIf.Argument.IsNull((object?)logger, "logger");
		_logger = logger;
		__item0 = (Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster)__value;
		__item1 = (Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem>)__value;
	}
	public bool CanPasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
	{
		// This names the wrapped DwgViewTemplatePropertyFilterTreeItemPaster method, so log lines
		// match the wrapped class rather than the wrapper.
		var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplatePropertyFilterTreeItemPaster.CanPasteIn";
		var ____Arguments_StringBuilder = new System.Text.StringBuilder();
		____Arguments_StringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");
		// This entry is logged outside the try, so if it fails the wrapped paster is not called
		// and no warning is written.
		Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", ____MethodName, ____Arguments_StringBuilder.ToString());
		var ____Stopwatch = new global::System.Diagnostics.Stopwatch();
		// Timing begins after the entry log and ends before the result log, so neither log call is
		// counted.
		____Stopwatch.Start();
		try
		{
			var ____Result = __item1.CanPasteIn(treeItem);
			____Stopwatch.Stop();
			// The time is truncated to whole milliseconds: 1.99 ms logs as 1.
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ____MethodName, ____Result, ____Stopwatch.ElapsedMilliseconds);
			return ____Result;
		}
		catch (global::System.Exception ____Exception)
		{
			// The bare throw rethrows the original exception with its stack trace; no elapsed time
			// is logged on this path.
			Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", ____MethodName, ____Exception);
			throw;
		}
	}
	public void PasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
	{
		var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplatePropertyFilterTreeItemPaster.PasteIn";
		var ____Arguments_StringBuilder = new System.Text.StringBuilder();
		____Arguments_StringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");
		Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", ____MethodName, ____Arguments_StringBuilder.ToString());
		var ____Stopwatch = new global::System.Diagnostics.Stopwatch();
		____Stopwatch.Start();
		try
		{
			// The paste is forwarded with the same tree item the caller passed.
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
		var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplatePropertyFilterTreeItemPaster.TryGetCopyThatWouldBePastedTo";
		var ____Arguments_StringBuilder = new System.Text.StringBuilder();
		____Arguments_StringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem destinationTreeItem = {destinationTreeItem} ");
		Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", ____MethodName, ____Arguments_StringBuilder.ToString());
		var ____Stopwatch = new global::System.Diagnostics.Stopwatch();
		____Stopwatch.Start();
		try
		{
			// The out parameter is filled directly by the wrapped paster and is not logged; when
			// false is returned, MaybeNullWhen(false) means copiedTreeItem may be null.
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
			var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplatePropertyFilterTreeItemPaster.get_TreeItemType";
			var ____Arguments_StringBuilder = new System.Text.StringBuilder();
			// Nothing is appended for a getter, so the argument text logged is empty.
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
