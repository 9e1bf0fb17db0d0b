/*
 * Wraps an IConcurrentDwgViewTemplateItemsFactory so that each call to its tree-item factory
 * methods is logged. Each method builds a text listing of its arguments and writes a Debug entry.
 * It then times the forwarded call with a Stopwatch and writes a second Debug entry with the
 * result and the elapsed milliseconds. If the inner call throws, a Warning carrying the exception
 * is written and the same exception propagates. The only state is the inner factory and the
 * logger, both set in the constructor, so the wrapper adds no call-order needs of its own.
 */
using System;
using System.Text;

using Eldeza.DwgViewLayoutTemplate.Visualization;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

/// <summary>
/// Tells the debugger not to stop inside these method bodies when stepping, so stepping through a
/// call skips the logging code.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDwgViewTemplateItemsFactory : IConcurrentDwgViewTemplateItemsFactory
{
    /// <summary>
    /// Takes the object that does the real work and the logger that receives the entries; the Guard
    /// checks on both run before any field is assigned.
    /// </summary>
    internal CallLoggerForConcurrentDwgViewTemplateItemsFactory(IConcurrentDwgViewTemplateItemsFactory __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    /// <summary>
    /// Inner factory that every public method forwards to; it is readonly and assigned only in the
    /// constructor, so all calls on one wrapper reach the same object.
    /// </summary>
    readonly IConcurrentDwgViewTemplateItemsFactory __item0;
    /// <summary>
    /// Receives the Debug entries for calls and results and the Warning entries for exceptions.
    /// </summary>
    readonly ILogger _logger;

    public Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.DwgViewTemplateRootTreeItem CreateRootItem(ProductId templateId, string templateName)
    {
        // The logged name is a fixed string naming ConcurrentDwgViewTemplateItemsFactory rather
        // than this wrapper, so it stays the same whatever type the wrapped object really is.
        var methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ConcurrentDwgViewTemplateItemsFactory.CreateRootItem";

        // Each fragment is "type name = value" with a trailing space, and values are formatted
        // through string interpolation; for templateName "Main" the fragment is "string
        // templateName = Main ", and a null string prints nothing after "= ".
        var methodArgs = new StringBuilder();
        methodArgs.Append($"Eldeza.ModelsRepository.DataProvider.ProductId templateId = {templateId} ");
        methodArgs.Append($"string templateName = {templateName} ");
        // The argument text is built before Debug is called, so every argument's ToString runs on
        // each call; the named placeholders are filled in order by the arguments that follow.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArgs.ToString());

        // Timing starts after the call entry is written and stops before the result entry, so the
        // elapsed figure covers only the inner call.
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.CreateRootItem(templateId, templateName);
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number, so a call taking 0.7 ms is reported as 0; the
            // return value is handed to the logger as an object rather than pre-formatted like the
            // arguments.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            // On failure the stopwatch is not stopped and no elapsed time is logged; only the
            // method name and the exception go into the Warning entry.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            // A bare throw rethrows the caught exception with its original stack trace, so callers
            // see the same failure they would get without the wrapper.
            throw;
        }
    }

    /// <summary>
    /// Follows the same log, time and forward sequence as CreateRootItem, but with five arguments;
    /// a nullable id with no value prints as empty text, giving "...MatcherId? id = " directly
    /// followed by the next fragment.
    /// </summary>
    public Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.GraphicalLayoutInstanceTreeItem CreateGraphicalLayoutItem(Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.DwgViewTemplateRootTreeItem parent, string name, GraphicalLayoutKind kind, DwgViewTemplateGraphicalLayoutMatcherId? id, ProductInstanceId? graphicalLayoutInstanceId)
    {
        var methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ConcurrentDwgViewTemplateItemsFactory.CreateGraphicalLayoutItem";

        var methodArgs = new StringBuilder();
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.DwgViewTemplateRootTreeItem parent = {parent} ");
        methodArgs.Append($"string name = {name} ");
        methodArgs.Append($"Eldeza.ModelsRepository.BasicData.DwgViewTemplate.GraphicalLayoutKind kind = {kind} ");
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.DwgViewTemplateGraphicalLayoutMatcherId? id = {id} ");
        methodArgs.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId? graphicalLayoutInstanceId = {graphicalLayoutInstanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArgs.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Arguments are passed on unchanged and in the same order; the wrapper adds no checks
            // of its own on them.
            var returnValue = __item0.CreateGraphicalLayoutItem(parent, name, kind, id, graphicalLayoutInstanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// This is the first of two CreateInstanceFilterItem overloads and takes a
    /// GraphicalLayoutInstanceTreeItem parent; C# picks between the overloads by the parent's
    /// static type.
    /// </summary>
    public InstanceFilterTreeItem CreateInstanceFilterItem(Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.GraphicalLayoutInstanceTreeItem parent, DwgViewTemplateInstanceFilterId? id, string name)
    {
        // Both overloads log the identical method name, so in the log they are told apart only by
        // the parent type written at the start of the argument text.
        var methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ConcurrentDwgViewTemplateItemsFactory.CreateInstanceFilterItem";

        var methodArgs = new StringBuilder();
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.GraphicalLayoutInstanceTreeItem parent = {parent} ");
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.DwgViewTemplateInstanceFilterId? id = {id} ");
        methodArgs.Append($"string? name = {name} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArgs.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.CreateInstanceFilterItem(parent, id, name);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Overload for a PropertyFilterTreeItem parent; its body mirrors the one above, and overload
    /// resolution on __item0 sends the call to the matching inner overload.
    /// </summary>
    public InstanceFilterTreeItem CreateInstanceFilterItem(Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.PropertyFilterTreeItem parent, DwgViewTemplateInstanceFilterId? id, string name)
    {
        var methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ConcurrentDwgViewTemplateItemsFactory.CreateInstanceFilterItem";

        var methodArgs = new StringBuilder();
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.PropertyFilterTreeItem parent = {parent} ");
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.DwgViewTemplateInstanceFilterId? id = {id} ");
        methodArgs.Append($"string? name = {name} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArgs.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.CreateInstanceFilterItem(parent, id, name);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// facadeData is interface-typed, so its fragment shows whatever ToString its runtime type
    /// provides; all six fragments appear in parameter order.
    /// </summary>
    public Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FamilyFilterTreeItem CreateFamilyFilterItem(Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem parent, IFamilyFacadeData facadeData, FilterByFamilyCondition condition, FamilyLocationInHierarchy familyLocation, AbsenceFamilyLocation absenceFamilyLocation, DwgViewTemplateFamilyFilterId? id)
    {
        var methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ConcurrentDwgViewTemplateItemsFactory.CreateFamilyFilterItem";

        var methodArgs = new StringBuilder();
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem parent = {parent} ");
        methodArgs.Append($"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData = {facadeData} ");
        methodArgs.Append($"Eldeza.ModelsRepository.BasicData.FilterByFamilyCondition condition = {condition} ");
        methodArgs.Append($"Eldeza.ModelsRepository.DataProvider.FamilyLocationInHierarchy familyLocation = {familyLocation} ");
        methodArgs.Append($"Eldeza.ModelsRepository.DataProvider.AbsenceFamilyLocation absenceFamilyLocation = {absenceFamilyLocation} ");
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.DwgViewTemplateFamilyFilterId? id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArgs.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.CreateFamilyFilterItem(parent, facadeData, condition, familyLocation, absenceFamilyLocation, id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The obligatory and forbidden family-filter methods take the same three arguments and differ
    /// only in the name logged and the inner method called, so both must be edited together to stay
    /// in step.
    /// </summary>
    public Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.ObligatoryFamilyFilterTreeItem CreateObligatoryFamilyFilterItem(InstanceFilterTreeItem parent, IFamilyFacadeData facadeData, DwgViewTemplateFamilyFilterId? id)
    {
        var methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ConcurrentDwgViewTemplateItemsFactory.CreateObligatoryFamilyFilterItem";

        var methodArgs = new StringBuilder();
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem parent = {parent} ");
        methodArgs.Append($"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData = {facadeData} ");
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.DwgViewTemplateFamilyFilterId? id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArgs.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.CreateObligatoryFamilyFilterItem(parent, facadeData, id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Counterpart of CreateObligatoryFamilyFilterItem; when editing, keep the logged name and the
    /// forwarded call pointing at the same inner method.
    /// </summary>
    public Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.ForbiddenFamilyFilterTreeItem CreateForbiddenFamilyFilterItem(InstanceFilterTreeItem parent, IFamilyFacadeData facadeData, DwgViewTemplateFamilyFilterId? id)
    {
        var methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ConcurrentDwgViewTemplateItemsFactory.CreateForbiddenFamilyFilterItem";

        var methodArgs = new StringBuilder();
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem parent = {parent} ");
        methodArgs.Append($"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData = {facadeData} ");
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.DwgViewTemplateFamilyFilterId? id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArgs.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.CreateForbiddenFamilyFilterItem(parent, facadeData, id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The type labels in each fragment are fixed text, not read from the parameters, so changing a
    /// parameter's type leaves the old label in the log until the string is edited too.
    /// </summary>
    public PropertyFilterTreeItem CreatePropertyFilterItem(FamilyFilterTreeItemBase parent, IPropertyData propertyData, DwgViewTemplatePropertyFilter filter)
    {
        var methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ConcurrentDwgViewTemplateItemsFactory.CreatePropertyFilterItem";

        var methodArgs = new StringBuilder();
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FamilyFilterTreeItemBase parent = {parent} ");
        methodArgs.Append($"Eldeza.ModelsRepository.BasicData.IPropertyData propertyData = {propertyData} ");
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.DwgViewTemplatePropertyFilter? filter = {filter} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArgs.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // As in every method here, a successful result is returned unchanged, and any
            // exception from the inner call is logged as a Warning and rethrown.
            var returnValue = __item0.CreatePropertyFilterItem(parent, propertyData, filter);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
