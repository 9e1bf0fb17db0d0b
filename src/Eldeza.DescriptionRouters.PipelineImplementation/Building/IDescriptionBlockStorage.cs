namespace Eldeza.DescriptionRouters.PipelineImplementation.Building;

using System;
using System.Collections.Generic;

using Eldeza.Functional;
using Eldeza.Pipeline;
using Eldeza.Pipeline.Building;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.DescriptionRouters.DescriptionRouters;

/// <summary>
/// Хранит долговременные блоки
/// </summary>
internal interface IDescriptionBlockStorage {
  /// <returns>
  /// Регистрация блока <see cref="IConcurrentProductDescriptionProvider{TDescription}"/>,
  /// создает регистрацию если она отсутствует
  /// </returns>
  IRegistration<IConcurrentProductDescriptionProvider<TDescription>, RepositoryObjectId, Optional<TDescription>>
    GetProductDescriptionProviderBlockRegistration<TDescription>() where TDescription : class, IProductDescription;

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentProductInstanceDescriptionProvider{TDescription}"/>,
  /// создает регистрацию если она отсутствует
  /// </returns>
  IRegistration<IConcurrentProductInstanceDescriptionProvider<TDescription>, ProductInstanceId, Optional<TDescription>>
    GetProductInstanceDescriptionProviderBlockRegistration<TDescription>()
    where TDescription : class, IProductInstanceDescription;

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentViewDescriptionProvider{TDescription}"/>,
  /// создает регистрацию если она отсутствует
  /// </returns>
  IRegistration<IConcurrentViewDescriptionProvider<TDescription>, RepositoryObjectId, Optional<TDescription>>
    GetViewDescriptionProviderBlockRegistration<TDescription>()
    where TDescription : class, IViewDescription;

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentProductsInRepositoryProvider"/>,
  /// создает регистрацию если она отсутствует
  /// </returns>
  IRegistration<IConcurrentProductsInRepositoryProvider, None, IReadOnlyCollection<ModelId>>
    GetProductsInRepositoryProviderRegistration();

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentModelIdToRepositoryObjectIdProvider"/>,
  /// создает регистрацию если она отсутствует
  /// </returns>
  IRegistration<IConcurrentModelIdToRepositoryObjectIdProvider, ModelId, RepositoryObjectId>
    GetModelIdToRepositoryObjectIdProviderRegistration();

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentViewsOfProductProvider"/>,
  /// создает регистрацию если она отсутствует
  /// </returns>
  IRegistration<IConcurrentViewsOfProductProvider, ModelId, IReadOnlyCollection<RepositoryObjectId>>
    GetViewsOfProductProviderRegistration();

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentInstancesInsideProductProvider"/>,
  /// создает регистрацию если она отсутствует, также может переиспользовать сущности
  /// кэша
  /// </returns>
  IRegistration<IConcurrentInstancesInsideProductProvider, ModelId, IReadOnlyCollection<ProductInstanceId>>
    GetInstancesInProductProviderRegistration();

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentViewOfFamilyProvider"/>,
  /// создает регистрацию если она отсутствует, также может переиспользовать сущности
  /// кэша
  /// </returns>
  IRegistration<IConcurrentViewOfFamilyProvider, RepositoryObjectId, Optional<RepositoryObjectId>>
    GetViewOfFamilyProviderRegistration();

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentFamilyFacadeProvider"/>,
  /// создает регистрацию если она отсутствует.
  /// </returns>
  IRegistration<IConcurrentFamilyFacadeProvider, FamilyId, Optional<IFamilyFacadeBase>>
    GetFamilyFacadeProviderBlockRegistration();

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentAttachedFamilyFacadeProvider"/>,
  /// создает регистрацию если она отсутствует. Блок предназначен только для
  /// объектов наследованных от <see cref="AttachableObjectWrapper"/>, для остальных используйте <see cref="GetFamilyFacadeProviderBlockRegistration"/>
  /// </returns>
  IRegistration<IConcurrentAttachedFamilyFacadeProvider, FamilyId, Optional<IFamilyFacadeBase>>
    GetAttachedFamilyFacadeProviderBlockRegistration();

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentProductFamilyIdsProvider{TFacade}"/>,
  /// создает регистрацию если она отсутствует, также может переиспользовать сущности
  /// кэша
  /// </returns>
  IRegistration<IConcurrentProductFamilyIdsProvider<TFacade>, ModelId, IReadOnlyCollection<FamilyId>>
    GetFamiliesOfProductProviderRegistration<TFacade>()
    where TFacade : class, IFamilyFacadeBase;

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentViewFamilyIdsProvider{TFacade}"/>,
  /// создает регистрацию если она отсутствует, также может переиспользовать сущности
  /// кэша
  /// </returns>
  IRegistration<IConcurrentViewFamilyIdsProvider<TFacade>, RepositoryObjectId, IReadOnlyCollection<FamilyId>>
    GetFamiliesOfViewProviderRegistration<TFacade>()
    where TFacade : class, IFamilyFacadeBase;

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentProductInstanceFamilyIdsProvider{TFacade}"/>,
  /// создает регистрацию если она отсутствует
  /// </returns>
  IRegistration<IConcurrentProductInstanceFamilyIdsProvider<TFacade>, ProductInstanceId, IReadOnlyCollection<FamilyId>>
    GetFamiliesOfProductInstanceProviderRegistration<TFacade>()
    where TFacade : class, IFamilyFacadeBase;

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentProductOfInstanceProvider"/>,
  /// создает регистрацию если она отсутствует, также может переиспользовать сущности
  /// кэша
  /// </returns>
  IRegistration<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>>
    GetProductOfProductInstanceProviderRegistration();

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentProductInstanceAttachedFamilyIdsProvider{TFacade}"/>,
  /// создает регистрацию если она отсутствует. Блок предназначен только для
  /// объектов наследованных от <see cref="AttachableObjectWrapper"/> и, соответственно, получает не все
  /// свойства семейства, а только прикрепленные. Для получения всех свойств
  /// используйте <see cref="GetFamiliesOfProductInstanceProviderRegistration"/>
  /// </returns>
  IRegistration<IConcurrentProductInstanceAttachedFamilyIdsProvider<TFacade>, ProductInstanceId, IReadOnlyCollection<FamilyId>>
    GetAttachedFamiliesOfProductInstanceProviderRegistration<TFacade>()
    where TFacade : class, IFamilyFacadeBase;

  /// <summary>
  /// Возвращает регистрацию блоков конструкторов <typeparamref name="TFacade"/> для
  /// объекта, даже если <typeparamref name="TFacade"/> еще не был прикреплен блоком
  /// <see cref="GetFamilyFacadeProviderBlockRegistration"/>
  /// </summary>
  IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TFacade>>, ProductInstanceId,
      Optional<TFacade>>
    GetFacadeEvenIfNotAttachedProviderRegistration<TFacade>()
    where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentTopInstancesInsideProductProvider"/>,
  /// создает регистрацию если она отсутствует, также может переиспользовать сущности
  /// кэша
  /// </returns>
  IRegistration<IConcurrentTopInstancesInsideProductProvider, ModelId, IReadOnlyCollection<ProductInstanceId>>
    GetTopInstancesInProductProviderRegistration();

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentInstancesInsideInstanceProvider"/>,
  /// создает регистрацию если она отсутствует, также может переиспользовать сущности
  /// кэша
  /// </returns>
  IRegistration<IConcurrentInstancesInsideInstanceProvider, ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>
    GetInstancesInInstanceProviderRegistration();

  /// <returns>
  /// Регистрация блока <see cref="IConcurrentTopInstancesInsideInstanceProvider"/>,
  /// создает регистрацию если она отсутствует, также может переиспользовать сущности
  /// кэша
  /// </returns>
  IRegistration<IConcurrentTopInstancesInsideInstanceProvider, ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>
    GetTopInstancesInInstanceProviderRegistration();

  /// <summary>
  /// Регистрирует блок присвоения семейств
  /// </summary>
  /// <typeparam name="TData"> Данные полученные из предыдущих блоков </typeparam>
  /// <typeparam name="TFamily"> Тип семейства, прибавляемого к объекту </typeparam>
  /// <param name="registration"> Регистрация блока, который переданный данные на вход </param>
  /// <param name="action"> Прикрепляющее действие </param>
  void RegisterFamilyAttachingBlock<TData, TFamily>(
    IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>> registration,
    Action<TData, IAttachable<TFamily>> action)
    where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade;

  /// <summary>
  /// Регистрирует вход в пайплайн для сообщений об инвалидации, если пришло сообщение
  /// инвалидации, блоки входных значений оповещаются и объекты выполняются заново
  /// </summary>
  /// <typeparam name="TInput">
  /// Входное значение, для которого выполняется регистрация, и для которого
  /// блоки рассылают уведомление об инвалидации
  /// </typeparam>
  /// <typeparam name="TOutput"> Выходное значение, посылаемое в блок ниже </typeparam>
  /// <param name="registration">
  /// Регистрация блока, инвалидируемое значение может меняться,
  /// если вход не меняется, используйте <see cref="IImmutableConcurrentCalculationBlock{TInput,
  /// TOutput}"/>.
  /// <br/>
  /// Данные будут взяты из репозитория заново, если они изменились
  /// </param>
  /// <param name="notifier">
  /// Отправитель сообщений об инвлидации по входному значению
  /// </param>
  void RegisterExternallyInvalidatedBlock<TInput, TOutput>(
    IRegistration<IConcurrentCalculationBlock<TInput, TOutput>, TInput, TOutput> registration,
    IDescriptionNotifier<TInput> notifier);
}
