using System;
using Eldeza.CadViewEntities;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
///     Представление графического объекта "Основная надпись чертежа".
/// </summary>
internal sealed class MainStampViewRepresentation : StampViewRepresentationBase<IMainStamp>
    {
        #region Public methods.
        /// <summary>
        ///     Используется для создания экземпляра класса <see cref="MainStampViewRepresentation"/>.
        /// </summary>
        /// <param name="eventPublisher"> Издатель событий. </param>
        /// <param name="familyDataCache"> Кэш данных, определяющих внешний вид графического объекта. </param>
        /// <param name="dwgViewData"> Данные вида, к которому принадлежит графический объект. </param>
        /// <param name="stampPartsProvider"> Поставщик способов размещения таблиц основной надписи на чертеже. </param>
        /// <param name="scalingMatrixCalculator"> Средство для вычисления матриц масштабирования для содержимого графических символов. </param>
        /// <exception cref="ArgumentNullException"> <paramref name="eventPublisher"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="familyDataCache"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="dwgViewData"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="stampPartsProvider"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="scalingMatrixCalculator"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
        internal MainStampViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IStampData<IMainStamp>> familyDataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData, IConcurrentStampPartsProvider stampPartsProvider, IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
            : base(eventPublisher, familyDataCache, dwgViewData, stampPartsProvider, scalingMatrixCalculator)
            {
                // The base constructor has already run with these arguments, so these checks only
                // repeat the ones it makes.
                Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
                Guard.ThrowIf.Argument.IsNull(familyDataCache, nameof(familyDataCache));
                Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
                Guard.ThrowIf.Argument.IsNull(stampPartsProvider, nameof(stampPartsProvider));
                Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator, nameof(scalingMatrixCalculator));
            }
        #endregion

        #region Overrides of StampViewRepresentationBase<IMainStamp>
        /// <summary>
        ///     Возвращает таблицу основной надписи по форме, заданной в параметрах основной надписи.
        /// </summary>
        /// <param name="stamp"> Параметры основной надписи. </param>
        protected override StampTableKind GetTitleBlockTable(IMainStamp stamp)
			{
				// The form is read from the stamp each time tables are built, so a changed form in
				// the stamp data selects a different title block table on the next refresh.
				Guard.ThrowIf.Argument.IsNull(stamp, nameof(stamp));
				// A stamp whose form has no table mapping throws here, which stops the whole table
				// list from being built.
				return stamp.TitleBlockForm.ToStampTableKind();
			}
		#endregion
	}
