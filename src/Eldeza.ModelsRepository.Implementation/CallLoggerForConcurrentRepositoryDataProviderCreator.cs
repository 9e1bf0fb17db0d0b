/*
 * Decorates an IConcurrentRepositoryDataProviderCreator. Each Create call is logged at Debug with
 * its three arguments, forwarded, and then logged again with its result and elapsed milliseconds.
 * An exception from the wrapped creator is logged as a Warning and rethrown unchanged, and the
 * returned lifetime wrapper is passed back as is.
 */
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Interceptors;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.ModelsRepository.Implementation;

[InterceptorProxyClassAttribute]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentRepositoryDataProviderCreator : IConcurrentRepositoryDataProviderCreator
{

    #region Implementation of interface "Eldeza.ModelsRepository.IConcurrentRepositoryDataProviderCreator"

    public IIsolatedLifetimeWrapper<IRepositoryDataProvider> Create(IProjectLocation projectLocation, IProjectConfiguration projectConfiguration, IRepositoryDataProvider[] templateDataProviders)
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentRepositoryDataProviderCreator.Create";

        var sb = new StringBuilder();
        sb.Append($"Eldeza.Core.Container.ProjectScope.IProjectLocation projectLocation = {projectLocation} ");
        sb.Append($"Eldeza.Core.Container.ProjectScope.IProjectConfiguration projectConfiguration = {projectConfiguration} ");
        // The array is interpolated directly, so the log shows the array's type name rather than
        // its elements.
        sb.Append($"Eldeza.ModelsRepository.DataProviderAccess.IRepositoryDataProvider[] templateDataProviders = {templateDataProviders} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.Create(projectLocation, projectConfiguration, templateDataProviders);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    #endregion

    /// <summary>
    /// Unlike the other loggers, this one takes the interface type directly, so no casts are
    /// needed. Both arguments are null-checked before any field is set.
    /// </summary>
    internal CallLoggerForConcurrentRepositoryDataProviderCreator(IConcurrentRepositoryDataProviderCreator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    private readonly IConcurrentRepositoryDataProviderCreator __item0;
    private readonly ILogger _logger;
}
