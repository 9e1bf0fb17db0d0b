#nullable enable
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Cloning;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentAdditionalCloneDataForBlanketObjectProvider : IConcurrentAdditionalCloneDataForPredefinedFamilyProvider
{
    private readonly IConcurrentAdditionalCloneDataForPredefinedFamilyProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentAdditionalCloneDataForBlanketObjectProvider(IConcurrentAdditionalCloneDataForPredefinedFamilyProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public AdditionalCloneData Provide(IReadOnlyPredefinedFamily family, TransformationMatrix? transformBy, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
    {
        var __methodDescription = "Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.ConcurrentAdditionalCloneDataForBlanketObjectProvider.Provide";
        var __methodArgumentsValues = new StringBuilder();
        __methodArgumentsValues.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family = {family} ");
        __methodArgumentsValues.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix? transformBy = {transformBy} ");
        __methodArgumentsValues.Append($"Eldeza.ServerUtils.CloningPreprocessing.ViewsCloningContext viewsCloningContext = {viewsCloningContext} ");
        __methodArgumentsValues.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodDescription, __methodArgumentsValues.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.Provide(family, transformBy, viewsCloningContext, connection) ;
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodDescription, __returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodDescription, __ex);
            throw;
        }
    }

    public Type FamilyBaseType
    {
        get
        {
            var __methodDescription = "Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.ConcurrentAdditionalCloneDataForBlanketObjectProvider.get_FamilyBaseType";
            var __methodArgumentsValues = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodDescription, __methodArgumentsValues.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.FamilyBaseType;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodDescription, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodDescription, __ex);
                throw;
            }
        }
    }
}

[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentAdditionalCloneDataForGraphicalLayoutProvider : IConcurrentAdditionalCloneDataForProductInstanceProvider
{
    private readonly IConcurrentAdditionalCloneDataForProductInstanceProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentAdditionalCloneDataForGraphicalLayoutProvider(IConcurrentAdditionalCloneDataForProductInstanceProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public AdditionalCloneData Provide(IReadOnlyProductInstance productInstance, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
    {
        var __methodDescription = "Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.ConcurrentAdditionalCloneDataForGraphicalLayoutProvider.Provide";
        var __methodArgumentsValues = new StringBuilder();
        __methodArgumentsValues.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
        __methodArgumentsValues.Append($"Eldeza.ServerUtils.CloningPreprocessing.ViewsCloningContext viewsCloningContext = {viewsCloningContext} ");
        __methodArgumentsValues.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodDescription, __methodArgumentsValues.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.Provide(productInstance, viewsCloningContext, connection) ;
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodDescription, __returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodDescription, __ex);
            throw;
        }
    }
}

[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentAdditionalCloneDataForLeaderProvider : IConcurrentAdditionalCloneDataForPredefinedFamilyProvider
{
    private readonly IConcurrentAdditionalCloneDataForPredefinedFamilyProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentAdditionalCloneDataForLeaderProvider(IConcurrentAdditionalCloneDataForPredefinedFamilyProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public AdditionalCloneData Provide(IReadOnlyPredefinedFamily family, TransformationMatrix? transformBy, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
    {
        var __methodDescription = "Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.ConcurrentAdditionalCloneDataForLeaderProvider.Provide";
        var __methodArgumentsValues = new StringBuilder();
        __methodArgumentsValues.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family = {family} ");
        __methodArgumentsValues.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix? transformBy = {transformBy} ");
        __methodArgumentsValues.Append($"Eldeza.ServerUtils.CloningPreprocessing.ViewsCloningContext viewsCloningContext = {viewsCloningContext} ");
        __methodArgumentsValues.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodDescription, __methodArgumentsValues.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.Provide(family, transformBy, viewsCloningContext, connection) ;
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodDescription, __returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodDescription, __ex);
            throw;
        }
    }

    public Type FamilyBaseType
    {
        get
        {
            var __methodDescription = "Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.ConcurrentAdditionalCloneDataForLeaderProvider.get_FamilyBaseType";
            var __methodArgumentsValues = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodDescription, __methodArgumentsValues.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.FamilyBaseType;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodDescription, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodDescription, __ex);
                throw;
            }
        }
    }
}

[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentAdditionalCloneDataForPredefinedFamilyProvidersAggregator : IConcurrentAdditionalCloneDataProvider
{
    private readonly IConcurrentAdditionalCloneDataProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentAdditionalCloneDataForPredefinedFamilyProvidersAggregator(IConcurrentAdditionalCloneDataProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public AdditionalCloneData Provide(CloneSourceWithTransformation cloneSource, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
    {
        var __methodDescription = "Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.ConcurrentAdditionalCloneDataForPredefinedFamilyProvidersAggregator.Provide";
        var __methodArgumentsValues = new StringBuilder();
        __methodArgumentsValues.Append($"Eldeza.ServerUtils.Cloning.CloneSourceWithTransformation cloneSource = {cloneSource} ");
        __methodArgumentsValues.Append($"Eldeza.ServerUtils.CloningPreprocessing.ViewsCloningContext viewsCloningContext = {viewsCloningContext} ");
        __methodArgumentsValues.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodDescription, __methodArgumentsValues.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.Provide(cloneSource, viewsCloningContext, connection) ;
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodDescription, __returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodDescription, __ex);
            throw;
        }
    }

    public Eldeza.ModelsRepository.DataProvider.DataTypeId SourceDataTypeId
    {
        get
        {
            var __methodDescription = "Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.ConcurrentAdditionalCloneDataForPredefinedFamilyProvidersAggregator.get_SourceDataTypeId";
            var __methodArgumentsValues = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodDescription, __methodArgumentsValues.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.SourceDataTypeId;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodDescription, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodDescription, __ex);
                throw;
            }
        }
    }
}

[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentAdditionalCloneDataForProductInstanceProvidersAggregator : IConcurrentAdditionalCloneDataProvider
{
    private readonly IConcurrentAdditionalCloneDataProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentAdditionalCloneDataForProductInstanceProvidersAggregator(IConcurrentAdditionalCloneDataProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public AdditionalCloneData Provide(CloneSourceWithTransformation cloneSource, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
    {
        var __methodDescription = "Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.ConcurrentAdditionalCloneDataForProductInstanceProvidersAggregator.Provide";
        var __methodArgumentsValues = new StringBuilder();
        __methodArgumentsValues.Append($"Eldeza.ServerUtils.Cloning.CloneSourceWithTransformation cloneSource = {cloneSource} ");
        __methodArgumentsValues.Append($"Eldeza.ServerUtils.CloningPreprocessing.ViewsCloningContext viewsCloningContext = {viewsCloningContext} ");
        __methodArgumentsValues.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodDescription, __methodArgumentsValues.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.Provide(cloneSource, viewsCloningContext, connection) ;
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodDescription, __returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodDescription, __ex);
            throw;
        }
    }

    public Eldeza.ModelsRepository.DataProvider.DataTypeId SourceDataTypeId
    {
        get
        {
            var __methodDescription = "Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.ConcurrentAdditionalCloneDataForProductInstanceProvidersAggregator.get_SourceDataTypeId";
            var __methodArgumentsValues = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodDescription, __methodArgumentsValues.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.SourceDataTypeId;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodDescription, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodDescription, __ex);
                throw;
            }
        }
    }
}
