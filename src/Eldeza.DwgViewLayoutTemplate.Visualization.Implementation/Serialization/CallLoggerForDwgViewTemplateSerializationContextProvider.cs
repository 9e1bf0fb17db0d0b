/*
 * Wraps one object that implements both serialization-context provider interfaces and logs each
 * GetSerializationContext call made through it. The constructor casts that single object to each
 * interface, and the method forwards to the tree-item provider view of it. Each call logs its
 * arguments at debug level, times the inner call with a stopwatch, and logs the result with the
 * elapsed milliseconds. A thrown exception is logged as a warning and rethrown unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Clipboard;
using Eldeza.Interceptors;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization;


[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForDwgViewTemplateSerializationContextProvider : IDwgViewTemplateSerializationContextProvider, ITreeItemSerializationContextProvider<Visualization.TreeItems.IDwgViewTemplateTreeItem>
{
    private readonly IDwgViewTemplateSerializationContextProvider __item0;

    private readonly ITreeItemSerializationContextProvider<Visualization.TreeItems.IDwgViewTemplateTreeItem> __item1;

    private readonly ILogger _logger;

    /// <summary>
    /// Throws when either argument is null. The two casts throw InvalidCastException if the object
    /// lacks either interface, so the wrapped object must implement both.
    /// </summary>
    internal CallLoggerForDwgViewTemplateSerializationContextProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IDwgViewTemplateSerializationContextProvider)__value;
        __item1 = (ITreeItemSerializationContextProvider<Visualization.TreeItems.IDwgViewTemplateTreeItem>)__value;
    }
    
    public ISerializationContext? GetSerializationContext(Visualization.TreeItems.IDwgViewTemplateTreeItem itemToPasteTo, Type copyType)
    {
    	var __methodFullName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.DwgViewTemplateSerializationContextProvider.GetSerializationContext";
    	var __sb = new StringBuilder();
    	// String concatenation turns a null argument into empty text, so a null argument does not
    	// make this line throw.
    	__sb.Append("Eldeza.DwgViewLayoutTemplate.Visualization.Visualization.TreeItems.IDwgViewTemplateTreeItem itemToPasteTo = " + itemToPasteTo + " ");
    	__sb.Append("System.Type copyType = " + copyType + " ");
    	_logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __sb.ToString());
    	var __sw = Stopwatch.StartNew();
    	try
    	{
    		var returnValue = __item1.GetSerializationContext(itemToPasteTo, copyType);
    		__sw.Stop();
    		_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, returnValue, __sw.ElapsedMilliseconds);
    		return returnValue;
    	}
    	catch (Exception ex)
    	{
    		// The elapsed time is not logged on this path. The bare throw keeps the original stack
    		// trace for the caller.
    		_logger.Warning("{MethodName} throws {@Exception}", __methodFullName, ex!);
    		throw;
    	}
    }
}
