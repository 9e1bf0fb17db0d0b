#pragma warning disable
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters;

[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForDwgViewTemplateDtoConverter : IDwgViewTemplateDtoConverter
{
    private readonly global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.IDwgViewTemplateDtoConverter __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForDwgViewTemplateDtoConverter(global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.IDwgViewTemplateDtoConverter __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value);
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    public global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.InstanceFilterTreeItemDto ToInstanceFilterDto(global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem instanceFilterTreeItem)
    {
        const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.DwgViewTemplateDtoConverter.ToInstanceFilterDto";
        var __arguments = new global::System.Text.StringBuilder();
        __arguments.Append($@"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem instanceFilterTreeItem = {instanceFilterTreeItem} ");
        _logger.Debug("{MethodName} is called {Arguments}",__methodName, __arguments.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.ToInstanceFilterDto(instanceFilterTreeItem);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result, __stopWatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",__methodName, __exception);
            throw;
        }
    }

    public global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.FamilyFilterTreeItemDto ToFamilyFilterDto(global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FamilyFilterTreeItemBase familyFilterTreeItem)
    {
        const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.DwgViewTemplateDtoConverter.ToFamilyFilterDto";
        var __arguments = new global::System.Text.StringBuilder();
        __arguments.Append($@"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FamilyFilterTreeItemBase familyFilterTreeItem = {familyFilterTreeItem} ");
        _logger.Debug("{MethodName} is called {Arguments}",__methodName, __arguments.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.ToFamilyFilterDto(familyFilterTreeItem);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result, __stopWatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",__methodName, __exception);
            throw;
        }
    }

    public global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.PropertyFilterTreeItemDto ToPropertyFilterDto(global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.PropertyFilterTreeItem propertyFilterTreeItem)
    {
        const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.DwgViewTemplateDtoConverter.ToPropertyFilterDto";
        var __arguments = new global::System.Text.StringBuilder();
        __arguments.Append($@"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.PropertyFilterTreeItem propertyFilterTreeItem = {propertyFilterTreeItem} ");
        _logger.Debug("{MethodName} is called {Arguments}",__methodName, __arguments.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.ToPropertyFilterDto(propertyFilterTreeItem);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result, __stopWatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",__methodName, __exception);
            throw;
        }
    }

    public bool TryGetInstanceFilterFromDto(global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.InstanceFilterTreeItemDto instanceItemDto, global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData, global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem parent, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem instanceTreeItem)
    {
        const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.DwgViewTemplateDtoConverter.TryGetInstanceFilterFromDto";
        var __arguments = new global::System.Text.StringBuilder();
        __arguments.Append($@"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.InstanceFilterTreeItemDto instanceItemDto = {instanceItemDto} ");
        __arguments.Append($@"Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData = {familyFacadesData} ");
        __arguments.Append($@"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem parent = {parent} ");
        _logger.Debug("{MethodName} is called {Arguments}",__methodName, __arguments.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.TryGetInstanceFilterFromDto(instanceItemDto, familyFacadesData, parent, out instanceTreeItem);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result, __stopWatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",__methodName, __exception);
            throw;
        }
    }

    public bool TryGetFamilyFilterFromDto(global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.FamilyFilterTreeItemDto familyItemDto, global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData, global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem parent, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FamilyFilterTreeItemBase familyTreeItem)
    {
        const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.DwgViewTemplateDtoConverter.TryGetFamilyFilterFromDto";
        var __arguments = new global::System.Text.StringBuilder();
        __arguments.Append($@"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.FamilyFilterTreeItemDto familyItemDto = {familyItemDto} ");
        __arguments.Append($@"Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData = {familyFacadesData} ");
        __arguments.Append($@"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem parent = {parent} ");
        _logger.Debug("{MethodName} is called {Arguments}",__methodName, __arguments.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.TryGetFamilyFilterFromDto(familyItemDto, familyFacadesData, parent, out familyTreeItem);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result, __stopWatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",__methodName, __exception);
            throw;
        }
    }

    public bool TryGetPropertyFilterFromDto(global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.PropertyFilterTreeItemDto propertyItemDto, global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData, global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FamilyFilterTreeItemBase parent, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.PropertyFilterTreeItem propertyTreeItem)
    {
        const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.DwgViewTemplateDtoConverter.TryGetPropertyFilterFromDto";
        var __arguments = new global::System.Text.StringBuilder();
        __arguments.Append($@"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.PropertyFilterTreeItemDto propertyItemDto = {propertyItemDto} ");
        __arguments.Append($@"Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData = {familyFacadesData} ");
        __arguments.Append($@"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FamilyFilterTreeItemBase parent = {parent} ");
        _logger.Debug("{MethodName} is called {Arguments}",__methodName, __arguments.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.TryGetPropertyFilterFromDto(propertyItemDto, familyFacadesData, parent, out propertyTreeItem);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result, __stopWatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",__methodName, __exception);
            throw;
        }
    }

}
#pragma warning restore
