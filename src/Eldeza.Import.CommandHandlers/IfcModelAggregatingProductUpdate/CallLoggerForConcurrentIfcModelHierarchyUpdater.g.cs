#nullable enable

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.Logging;

[Eldeza.Interceptors.InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentIfcModelHierarchyUpdater : IConcurrentIfcModelHierarchyUpdater
{
    private readonly IConcurrentIfcModelHierarchyUpdater __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentIfcModelHierarchyUpdater(IConcurrentIfcModelHierarchyUpdater __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

        public void UpdateInstancesCurrentLevelAccordingToReferences(ReadOnlyDictionary<IfcGuid, IProductInstance> ifcModelContainedProductInstancesByGlobalId, ReadOnlyDictionary<IfcGuid, IfcGuid> instanceInLevelRelations)
    {
        const string methodName = @"Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate.ConcurrentIfcModelHierarchyUpdater.UpdateInstancesCurrentLevelAccordingToReferences";
        var methodParametersString = new StringBuilder();
        methodParametersString.Append(@"Prisarix.Collections.WriteProtected.ReadOnly.Dictionary.ReadOnlyDictionary<Eldeza.ModelsRepository.DataProvider.IfcGuid, Eldeza.ModelsRepository.Products.IProductInstance> ifcModelContainedProductInstancesByGlobalId = RefLike type without ToString() method ");
        methodParametersString.Append(@"Prisarix.Collections.WriteProtected.ReadOnly.Dictionary.ReadOnlyDictionary<Eldeza.ModelsRepository.DataProvider.IfcGuid, Eldeza.ModelsRepository.DataProvider.IfcGuid> instanceInLevelRelations = RefLike type without ToString() method ");
        _logger.Debug(@"{MethodName} is called {Arguments}", methodName, methodParametersString.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.UpdateInstancesCurrentLevelAccordingToReferences(ifcModelContainedProductInstancesByGlobalId, instanceInLevelRelations);
            stopwatch.Stop();
            _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

        public void UpdateInstancesCurrentBuildingAccordingToReferences(ReadOnlyDictionary<IfcGuid, IProductInstance> ifcModelContainedProductInstancesByGlobalId, ReadOnlyDictionary<IfcGuid, IfcGuid> levelInBuildingRelations)
    {
        const string methodName = @"Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate.ConcurrentIfcModelHierarchyUpdater.UpdateInstancesCurrentBuildingAccordingToReferences";
        var methodParametersString = new StringBuilder();
        methodParametersString.Append(@"Prisarix.Collections.WriteProtected.ReadOnly.Dictionary.ReadOnlyDictionary<Eldeza.ModelsRepository.DataProvider.IfcGuid, Eldeza.ModelsRepository.Products.IProductInstance> ifcModelContainedProductInstancesByGlobalId = RefLike type without ToString() method ");
        methodParametersString.Append(@"Prisarix.Collections.WriteProtected.ReadOnly.Dictionary.ReadOnlyDictionary<Eldeza.ModelsRepository.DataProvider.IfcGuid, Eldeza.ModelsRepository.DataProvider.IfcGuid> levelInBuildingRelations = RefLike type without ToString() method ");
        _logger.Debug(@"{MethodName} is called {Arguments}", methodName, methodParametersString.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.UpdateInstancesCurrentBuildingAccordingToReferences(ifcModelContainedProductInstancesByGlobalId, levelInBuildingRelations);
            stopwatch.Stop();
            _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
