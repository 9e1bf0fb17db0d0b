/*
 * Forwards CanPasteIn, PasteIn, TryGetCopyThatWouldBePastedTo and TreeItemType to a wrapped paster
 * object and logs each call around it. Before the call, a debug entry records the member name and
 * argument. After it, a second entry records the result, if any, and the milliseconds spent. When
 * the wrapped call throws, a warning with the exception is logged and the same exception is
 * rethrown. The class keeps only the wrapped object and the logger, both fixed at construction, so
 * no call order is required.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard;
/// <summary>
/// DebuggerStepThrough keeps the debugger from stopping in this class's logging code while
/// stepping.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForDwgViewTemplateInstanceFilterTreeItemPaster : Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster, Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem>
{
	private readonly Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster __item0;
	/// <summary>
	/// The wrapped paster, used by all four forwarding members.
	/// </summary>
	private readonly Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem> __item1;
	private readonly Prisarix.Common.Logging.ILogger _logger;
	/// <summary>
	/// Both interface fields point to the one object passed in. If that object lacks either
	/// interface, the cast throws and no wrapper is created.
	/// </summary>
	internal CallLoggerForDwgViewTemplateInstanceFilterTreeItemPaster(object __value, Prisarix.Common.Logging.ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull((object?)__value, "__value");
		Guard.ThrowIf.Argument.IsNull((object?)logger, "logger");
		_logger = logger;
		__item0 = (Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster)__value;
		__item1 = (Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem>)__value;
	}
	public bool CanPasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
	{
		// The logged name names DwgViewTemplateInstanceFilterTreeItemPaster rather than this
		// wrapper, so logs show the wrapped class's method.
		var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateInstanceFilterTreeItemPaster.CanPasteIn";
		var ____Arguments_StringBuilder = new System.Text.StringBuilder();
		____Arguments_StringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");
		// This entry is written before the try, so if writing it throws, the wrapped paster is not
		// called and no warning is logged.
		Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", ____MethodName, ____Arguments_StringBuilder.ToString());
		var ____Stopwatch = new global::System.Diagnostics.Stopwatch();
		____Stopwatch.Start();
		// The try covers both the forwarded call and the return log, so a failure in either is
		// reported as a warning for this method.
		try
		{
			var ____Result = __item1.CanPasteIn(treeItem);
			____Stopwatch.Stop();
			// The stopwatch is stopped before this entry, so the time spent logging is not
			// counted; whole milliseconds only, so 3.9 ms shows as 3.
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ____MethodName, ____Result, ____Stopwatch.ElapsedMilliseconds);
			return ____Result;
		}
		catch (global::System.Exception ____Exception)
		{
			// The bare throw keeps the original stack trace, so callers see the same exception
			// they would get without the wrapper.
			Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", ____MethodName, ____Exception);
			throw;
		}
	}
	public void PasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
	{
		var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateInstanceFilterTreeItemPaster.PasteIn";
		var ____Arguments_StringBuilder = new System.Text.StringBuilder();
		____Arguments_StringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");
		Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", ____MethodName, ____Arguments_StringBuilder.ToString());
		var ____Stopwatch = new global::System.Diagnostics.Stopwatch();
		____Stopwatch.Start();
		try
		{
			__item1.PasteIn(treeItem);
			____Stopwatch.Stop();
			// PasteIn returns nothing, so its completion entry has only the elapsed time.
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
		var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateInstanceFilterTreeItemPaster.TryGetCopyThatWouldBePastedTo";
		var ____Arguments_StringBuilder = new System.Text.StringBuilder();
		____Arguments_StringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem destinationTreeItem = {destinationTreeItem} ");
		Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", ____MethodName, ____Arguments_StringBuilder.ToString());
		var ____Stopwatch = new global::System.Diagnostics.Stopwatch();
		____Stopwatch.Start();
		try
		{
			// copiedTreeItem is assigned only by the wrapped paster; if it throws, the out value
			// never reaches the caller.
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
			var ____MethodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateInstanceFilterTreeItemPaster.get_TreeItemType";
			var ____Arguments_StringBuilder = new System.Text.StringBuilder();
			// No argument text is appended, so the entry logs an empty string for Arguments.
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
