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
///     Представление графического объекта "Продолжение основной надписи чертежа".
/// </summary>
internal sealed class ContinuationStampViewRepresentation : StampViewRepresentationBase<IContinuationStamp>
    {
        #region Public methods.
        /// <summary>
        ///     Используется для создания экземпляра класса <see cref="ContinuationStampViewRepresentation"/>.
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
        internal ContinuationStampViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IStampData<IContinuationStamp>> familyDataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData, IConcurrentStampPartsProvider stampPartsProvider, IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
            : base(eventPublisher, familyDataCache, dwgViewData, stampPartsProvider, scalingMatrixCalculator)
            {
                // The base constructor receives the arguments before these checks run, so a null
                // value reaches the base first; the base checks the same five arguments itself.
                Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
                Guard.ThrowIf.Argument.IsNull(familyDataCache, nameof(familyDataCache));
                Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
                Guard.ThrowIf.Argument.IsNull(stampPartsProvider, nameof(stampPartsProvider));
                Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator, nameof(scalingMatrixCalculator));
            }
        #endregion

        #region Overrides of StampViewRepresentationBase<IContinuationStamp>

        /// <summary>
        /// A continuation sheet has no form choice: the title block table is always MainForm6
        /// whatever the stamp data holds, and the stamp argument is not read.
        /// </summary>
        protected override StampTableKind GetTitleBlockTable(IContinuationStamp stamp)
            {
                return StampTableKind.MainForm6;
            }
        #endregion
    }
