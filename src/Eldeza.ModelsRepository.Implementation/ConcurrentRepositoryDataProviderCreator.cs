/*
 * Builds repository data providers for a given project location and configuration. It gathers the
 * shared services injected into it, the two project arguments and a wrapper for each template
 * provider into one dependency array, and hands that array to an isolated-lifetime factory. The
 * returned wrapper owns the provider's lifetime; the repositories in this document keep it and
 * dispose it when they are freed.
 */
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ModelsRepository.Implementation;

/// <summary>
/// Creates instances of <see cref="IRepositoryDataProvider"/> with specified project location and configuration.
/// </summary>
[Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
internal sealed class ConcurrentRepositoryDataProviderCreator : IConcurrentRepositoryDataProviderCreator
{
    /// <summary>
    /// Factory that creates each provider inside its own isolated lifetime tagged
    /// IDataProviderLifetimeTag, from the dependency objects given to it.
    /// </summary>
    private readonly IIsolatedLifetimeFactory<IDataProviderLifetimeTag, IRepositoryDataProvider> _factory;
    private readonly IConcurrentBinaryDataStreamFactory _binaryDataStreamFactory;
    private readonly IConcurrentRepositoryDataSchema _dataSchema;
    private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
    private readonly Eldeza.CollaborationClient.Implementation.IConcurrentHttpClientProvider _httpClientProvider;
    private readonly IConcurrentGuidCreator _guidCreator;

    public ConcurrentRepositoryDataProviderCreator(
        IIsolatedLifetimeFactory<IDataProviderLifetimeTag, IRepositoryDataProvider> factory,
        IConcurrentBinaryDataStreamFactory binaryDataStreamFactory,
        IConcurrentRepositoryDataSchema dataSchema,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema,
        Eldeza.CollaborationClient.Implementation.IConcurrentHttpClientProvider httpClientProvider,
        IConcurrentGuidCreator guidCreator)
    {
        Guard.ThrowIf.Argument.IsNull(httpClientProvider);
        Guard.ThrowIf.Argument.IsNull(factory);
        Guard.ThrowIf.Argument.IsNull(binaryDataStreamFactory);
        Guard.ThrowIf.Argument.IsNull(dataSchema);
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(guidCreator);
        _factory = factory;
        _binaryDataStreamFactory = binaryDataStreamFactory;
        _dataSchema = dataSchema;
        _typeDefinitionSchema = typeDefinitionSchema;
        _httpClientProvider = httpClientProvider;
        _guidCreator = guidCreator;
    }

    /// <summary>
    /// Creates instance of <see cref="IRepositoryDataProvider"/> with specified project location and configuration.
    /// </summary>
    /// <param name="projectLocation">Location of the project used in repository data provider instance.</param>
    /// <param name="projectConfiguration">Configuration of the project used in repository data provider instance.</param>
    /// <param name="templateDataProviders">Repository data providers used as templates when creating a repository data provider instance.</param>
    /// <returns>Instance of <see cref="IRepositoryDataProvider"/>.</returns>
    public IIsolatedLifetimeWrapper<IRepositoryDataProvider> Create(IProjectLocation projectLocation, IProjectConfiguration projectConfiguration, params IRepositoryDataProvider[] templateDataProviders)
    {
        // A null template array throws. An empty one is allowed and just adds no template wrappers
        // to the dependencies.
        Guard.ThrowIf.Argument.IsNull(templateDataProviders);
        Guard.ThrowIf.Argument.IsNull(projectConfiguration);
        Guard.ThrowIf.Argument.IsNull(projectLocation);

        // The dependencies are untyped objects, so the list mixes the application-wide services
        // held by this creator with the per-call project location and configuration.
        var dependencies = new List<object>
        {
            _binaryDataStreamFactory,
            _dataSchema,
            _typeDefinitionSchema,
            _httpClientProvider,
            _guidCreator,
            projectConfiguration,
            projectLocation
        };
        // Each template is wrapped in ExternalRepositoryDataProvider rather than passed as is. For
        // example, one template gives an array of eight objects: the seven above, followed by its
        // wrapper.
        dependencies.AddRange(templateDataProviders.Select(provider => new ExternalRepositoryDataProvider(provider)));

        return _factory.Create(dependencies.ToArray());
    }
}
