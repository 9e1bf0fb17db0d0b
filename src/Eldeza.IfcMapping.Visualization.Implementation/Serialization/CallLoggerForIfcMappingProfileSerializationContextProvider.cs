/*
 * Wraps one object that implements both serialization-context provider interfaces and logs each
 * GetSerializationContext call while forwarding it. The constructor casts the wrapped instance to
 * both interfaces. The method logs its arguments at Debug, times the inner call with a Stopwatch,
 * and then logs either the result and the elapsed milliseconds at Debug, or the exception at
 * Warning before rethrowing it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Clipboard;
using Eldeza.Interceptors;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization;

[InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough()]
internal sealed class CallLoggerForIfcMappingProfileSerializationContextProvider
    : global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.IIfcMappingProfileSerializationContextProvider
    , global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemSerializationContextProvider<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem>
{
    /// <summary>
    /// The wrapped instance viewed as IIfcMappingProfileSerializationContextProvider; it is the
    /// same object as __item1.
    /// </summary>
    private readonly global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.IIfcMappingProfileSerializationContextProvider __item0;
    /// <summary>
    /// The wrapped instance viewed through the generic tree-item interface; the forwarded call goes
    /// through this field.
    /// </summary>
    private readonly global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemSerializationContextProvider<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem> __item1;

    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="__value">Wrapped object.</param>
    /// <param name="logger">Logger object.</param>
    internal CallLoggerForIfcMappingProfileSerializationContextProvider(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        // Each cast throws InvalidCastException unless __value implements that interface, so the
        // wrapped object must implement both.
        __item0 = (global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.IIfcMappingProfileSerializationContextProvider)__value;
        __item1 = (global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemSerializationContextProvider<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem>)__value;
    }

    /// <summary>
    /// Logs calls of <see cref="ITreeItemSerializationContextProvider{CopyableTreeItem}.GetSerializationContext(CopyableTreeItem, Type)"/> to the <see cref="ILogger"/>.
    /// </summary>
    public global::Eldeza.Clipboard.ISerializationContext GetSerializationContext(global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem itemToPasteTo, global::System.Type copyType)
    {
        // The logged name is the wrapped implementation's, not this proxy's, so log entries read
        // as calls on the real provider.
        global::System.String __methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.IfcMappingProfileSerializationContextProvider.GetSerializationContext";
        var __stringBuilder = new global::System.Text.StringBuilder();
        // Interpolation renders each argument through ToString, and a null argument becomes empty
        // text; each fragment ends with a space.
        __stringBuilder.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem itemToPasteTo = {itemToPasteTo} ");
        __stringBuilder.Append($"System.Type copyType = {copyType} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        // The timer starts after the entry log, so the elapsed value covers only the delegated
        // call.
        var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var returnValue = __item1.GetSerializationContext(itemToPasteTo, copyType);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, returnValue, stopWatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (global::System.Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
            // A bare throw rethrows the same exception with its stack trace kept; no elapsed time
            // is logged on this path.
            throw;
        }
    }
}
