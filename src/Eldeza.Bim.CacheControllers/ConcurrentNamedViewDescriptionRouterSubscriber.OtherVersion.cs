using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache;
using Guard;

namespace Eldeza.Bim.CacheControllers
{
    /// <summary>
    /// Потокобезопасный подписчик на маршрутизатор описаний, обновляющий в кэше имена именованных видов.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentNamedViewDescriptionRouterSubscriber : IConcurrentRepositoryDescriptionRouterSubscriber
    {
        /// <summary>
        /// Получатель событий обновления информации о виде в кэше.
        /// </summary>
        private readonly IConcurrentProductInstancesWithMultipleDwgViewLayoutsViewNameUpdater _nameUpdater;

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        /// <param name="nameUpdater">Получатель событий обновления информации о виде в кэше.</param>
        public ConcurrentNamedViewDescriptionRouterSubscriber(IConcurrentProductInstancesWithMultipleDwgViewLayoutsViewNameUpdater nameUpdater)
        {
            // The updater is required; every view name change is pushed through it.
            ThrowIf.Argument.IsNull(nameUpdater, nameof(nameUpdater));
            _nameUpdater = nameUpdater;
        }

        #region Реализация интерфейса IConcurrentRepositoryDescriptionRouterSubscriber
        /// <inheritdoc />
        public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
        {
            // A null router is rejected before the subscription is made.
            ThrowIf.Argument.IsNull(router, nameof(router));
            // Every product's views that carry a name are routed. Each new state of such a view
            // reaches Consider, so renames are picked up on every update.
            router.ForProducts<IAnyProductDescription>().ForViews<INamedViewDescription>().Do(Consider);
        }
        #endregion

        #region Образцы методов
        /// <summary>
        /// Принимает новое состояние вида и обновляет на его основе имя вида в кэше.
        /// </summary>
        /// <param name="data">Агрегат данных: данные изделия и описание объекта "Вид, именованный по умолчанию".</param>
        private void Consider(((None, IAnyProductDescription) product, INamedViewDescription description) data)
        {
            // The cached name is keyed by the view description's id and taken from the view name
            // in its path. The product part of the data is not used.
            _nameUpdater.UpdateViewName(data.description.Id, data.description.Path.ViewName);
        }
        #endregion
    }
}
