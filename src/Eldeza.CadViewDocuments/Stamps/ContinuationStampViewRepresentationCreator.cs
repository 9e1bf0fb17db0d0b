using JetBrains.Annotations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.SourceRepository;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
///     Средство для создания экземпляров представления графического объекта "Продолжение основной надписи чертежа".
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
[PublicAPI]
internal sealed class ContinuationStampViewRepresentationCreator :  RepresentationCreator<ISpaceDwgViewData, IStampData<IContinuationStamp>>
    {
        /// <summary>
        /// These services are shared by every representation this creator builds; each new
        /// representation receives the same instances.
        /// </summary>
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentStampPartsProvider _stampPartsProvider;
        private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;

        /// <summary>
        ///     Используется для создания экземпляра класса <see cref="ContinuationStampViewRepresentationCreator"/>.
        /// </summary>
        /// <param name="eventPublisher"> Издатель событий. </param>
        /// <param name="stampPartsProvider"> Поставщик способов размещения таблиц основной надписи на чертеже. </param>
        /// <param name="scalingMatrixCalculator"> Средство для вычисления матриц масштабирования для содержимого графических символов. </param>
        /// <exception cref="ArgumentNullException"> <paramref name="eventPublisher"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="stampPartsProvider"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="scalingMatrixCalculator"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
        public ContinuationStampViewRepresentationCreator(IConcurrentEventPublisher eventPublisher, IConcurrentStampPartsProvider stampPartsProvider, IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
            {
                // The dependencies are validated once here, so CreateViewRepresentation can pass
                // the fields on without checking them again.
                Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
                Guard.ThrowIf.Argument.IsNull(stampPartsProvider, nameof(stampPartsProvider));
                Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator, nameof(scalingMatrixCalculator));

                _eventPublisher = eventPublisher;
                _stampPartsProvider = stampPartsProvider;
                _scalingMatrixCalculator = scalingMatrixCalculator;
            }

        #region Overrides of RepresentationCreator<ISpaceDwgViewData, IStampData<IContinuationStamp>>
        /// <summary>
        ///     Создаёт экземпляр графического объекта, представляющего объект данных в указанном окружении.
        /// </summary>
        /// <param name="objectData"> Кэш данных, представляющих объект. </param>
        /// <param name="viewData"> Кэш данных вида, в котором размещен объект. </param>
        /// <param name="parentProductInstanceData"> Экземпляр изделия-родителя, с точки зрения которого вычисляются параметры объекта данных. </param>
        /// <param name="representationFactory"> Средство для создания экземпляров графических объектов. </param>
        /// <param name="creationContext"> Ассоциативный контекст создания графических объектов. </param>
        /// <exception cref="ArgumentNullException"> <paramref name="objectData"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="viewData"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
        protected override IViewRepresentation CreateViewRepresentation(IDataCacheEntry<IStampData<IContinuationStamp>> objectData, IDataCacheEntry<ISpaceDwgViewData> viewData, [CanBeNull] IDataCacheEntry<IProductInstanceData> parentProductInstanceData, IConcurrentRepresentationFactory representationFactory, RepresentationCreationContext creationContext)
            {
                // Only the object and view caches are checked; the parent product instance,
                // factory and context are not used when building a continuation stamp.
                Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));
                Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));

                // A new representation is made on every call; the creator keeps no reference to
                // it.
                return new ContinuationStampViewRepresentation(_eventPublisher, objectData, viewData, _stampPartsProvider, _scalingMatrixCalculator);
            }
        #endregion
    }
