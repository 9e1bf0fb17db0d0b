/*
 * Builds one merged-objects properties controller per consumer id, giving each the same shared
 * services of the project scope. The factory is resolved once per matching project lifetime scope.
 * It receives its eight dependencies through the constructor, checks them and keeps them. Create
 * then passes the given consumer id and those same eight references to a new
 * ConcurrentMergedObjectsPropertiesController. Every controller made by one factory therefore
 * shares the repository, the caches, the order controller, the providers, the builder and the
 * logger, and only the consumer id differs between them.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage;

/// <summary>
/// One instance per matching project lifetime scope; the references it stores are handed unchanged
/// to every controller it creates.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentMergedObjectsPropertiesControllerFactory : IConcurrentMergedObjectsPropertiesControllerFactory
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentDataCacheInternal<SelectedObjectsDescriptionData> _selectedObjectsDescriptionDataCache;
    private readonly IConcurrentPropertiesOrderDataController _productPropertiesOrderDataCacheController;
    private readonly IConcurrentDataCacheInternal<IFamilyDescriptionData> _familyDescriptionDataCache;
    private readonly IConcurrentCustomPropertyInstanceValueSetterProvider _customPropertyInstanceValueSetterProvider;
    private readonly IConcurrentPropertyRangeValidValuesProvider _propertyRangeValidValuesProvider;
    private readonly IConcurrentAdditionalPropertiesBuilder _additionalPropertiesBuilder;
    private readonly IConcurrentExceptionLogger _exceptionLogger;

    public ConcurrentMergedObjectsPropertiesControllerFactory(
        IConcurrentRepository repository,
        IConcurrentDataCacheInternal<SelectedObjectsDescriptionData> selectedObjectsDescriptionDataCache,
        IConcurrentPropertiesOrderDataController productPropertiesOrderDataCacheController,
        IConcurrentDataCacheInternal<IFamilyDescriptionData> familyDescriptionDataCache,
        IConcurrentCustomPropertyInstanceValueSetterProvider customPropertyInstanceValueSetterProvider,
        IConcurrentPropertyRangeValidValuesProvider propertyRangeValidValuesProvider,
        IConcurrentAdditionalPropertiesBuilder additionalPropertiesBuilder,
        IConcurrentExceptionLogger exceptionLogger)
    {
        // Each dependency is checked here, so a null fails at construction rather than later
        // inside Create or inside a controller that uses it.
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(selectedObjectsDescriptionDataCache);
        Guard.ThrowIf.Argument.IsNull(productPropertiesOrderDataCacheController);
        Guard.ThrowIf.Argument.IsNull(familyDescriptionDataCache);
        Guard.ThrowIf.Argument.IsNull(customPropertyInstanceValueSetterProvider);
        Guard.ThrowIf.Argument.IsNull(propertyRangeValidValuesProvider);
        Guard.ThrowIf.Argument.IsNull(additionalPropertiesBuilder);
        Guard.ThrowIf.Argument.IsNull(exceptionLogger);

        _repository = repository;
        _selectedObjectsDescriptionDataCache = selectedObjectsDescriptionDataCache;
        _productPropertiesOrderDataCacheController = productPropertiesOrderDataCacheController;
        _familyDescriptionDataCache = familyDescriptionDataCache;
        _customPropertyInstanceValueSetterProvider = customPropertyInstanceValueSetterProvider;
        _propertyRangeValidValuesProvider = propertyRangeValidValuesProvider;
        _additionalPropertiesBuilder = additionalPropertiesBuilder;
        _exceptionLogger = exceptionLogger;
    }

    /// <summary>
    /// Returns a new controller on every call, even for a consumer id used before, and does not
    /// check consumerId itself. The page data cache controller keeps at most one controller per
    /// consumer by going through GetOrAdd before calling this.
    /// </summary>
    public IConcurrentMergedObjectsPropertiesController Create(InstanceId consumerId)
    {
        return new ConcurrentMergedObjectsPropertiesController(
            consumerId,
            _repository,
            _selectedObjectsDescriptionDataCache,
            _productPropertiesOrderDataCacheController,
            _familyDescriptionDataCache,
            _customPropertyInstanceValueSetterProvider,
            _propertyRangeValidValuesProvider,
            _additionalPropertiesBuilder,
            _exceptionLogger);
    }
}
