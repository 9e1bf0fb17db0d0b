using System;
using System.Linq;
using Eldeza.CadViewEntities;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.BIM.ValueObjects;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
///     Представление графического объекта "Основная надпись чертежа", реализованное на основе блоков для отдельных таблиц.
/// </summary>
internal abstract class StampViewRepresentationBase<TStamp> :  SpaceFamilyViewRepresentationBase<TStamp>
    where TStamp : class, IStampBase
    {
        #region Constants.
        /// <summary>
        ///     Ключ для сохранения в свойствах представления графического объекта идентификатора блока рамки.
        /// </summary>
        private const string FrameBlockHardPointerName = "StampFrameBlockId";

        /// <summary>
        ///     Префикс ключа для сохранения в свойствах представления графического объекта идентификатора блока слота с таблицей.
        /// </summary>
        private const string SlotBlockHardPointerNamePrefix = "StampSlotBlockId_";
        #endregion

        #region Fields.
        /// <summary>
        ///     Состояние копии содержимого таблиц штампа в модели.
        /// </summary>
        private readonly StampTableFillState _fillState = new StampTableFillState();

        /// <summary>
        ///     Поля геометрии ячеек штампа в таблицах.
        /// </summary>
        private readonly StampLayout _layout = new StampLayout();

        /// <summary>
        ///     Кэш данных, определяющих представления таблиц основной надписи.
        /// </summary>
        private readonly IDataCacheEntry<IStampData<TStamp>> _stampDataCache;

        /// <summary>
        ///     Поставщик способов размещения таблиц основной надписи на чертеже.
        /// </summary>
        private readonly IConcurrentStampPartsProvider _stampPartsProvider;

        /// <summary>
        ///     Средство для вычисления матриц масштабирования для содержимого графических символов.
        /// </summary>
        private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;

        /// <summary>
        ///     Снимок состояния данных штампа для воссоздания в CAD-объектах (рамка и таблицы).
        /// </summary>
        private sealed record StampCadState(StampParts Parts, Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<StampTableKind> TablesWithMissingTemplate)
            {
                /// <summary>
                ///     Снимок графических объектов отсутствует.
                /// </summary>
                public static readonly StampCadState Empty = new StampCadState(StampParts.Empty, Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<StampTableKind>.Empty);
            }

        /// <summary>
        ///     Снимок данных о состоянии штампа для неблокирующих операций отрисовки и открытия документа.
        /// </summary>
        private volatile StampCadState _cadState = StampCadState.Empty;

        /// <summary>
        ///     Запрос опубликованного состояния геометрии рамки и таблиц собственного представления. Значение не блокирует поток.
        /// </summary>
        private volatile StampDrawState? _drawState;
        #endregion

        #region Public methods.
        /// <summary>
        ///     Используется для создания экземпляра класса <see cref="StampViewRepresentationBase{TStamp}"/>.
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
        protected StampViewRepresentationBase(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IStampData<TStamp>> familyDataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData, IConcurrentStampPartsProvider stampPartsProvider, IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
            : base(eventPublisher, familyDataCache, dwgViewData)
            {
                Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
                Guard.ThrowIf.Argument.IsNull(familyDataCache, nameof(familyDataCache));
                Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
                Guard.ThrowIf.Argument.IsNull(stampPartsProvider, nameof(stampPartsProvider));
                Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator, nameof(scalingMatrixCalculator));

                _stampDataCache = familyDataCache;
                _stampPartsProvider = stampPartsProvider;
                _scalingMatrixCalculator = scalingMatrixCalculator;
            }
        #endregion

		#region Overrides of SpaceViewRepresentationBase<TStamp>.

		/// <summary>
		///     Выполняет подготовку CAD-объектов рамки и таблиц основной надписи по текущим данным графического объекта.
		/// </summary>
		/// <param name="cadController"> Контроллер графического пространства модели. </param>
		protected override void InvalidateCadPartsInner(CadController cadController)
			{
				// With no stamp data in the cache slice, nothing is prepared and the previous CAD
				// state is kept as it was.
				if (DataCacheSlice?.FamilyCache?.GetData() is not { } stamp)
					return;

				// The fill state compares the current table list with the sheet sources and
				// returns only the requests to apply, plus the tables whose template is missing.
				var tableRequests = _fillState.CollectChanges(CreateTables(stamp), _stampDataCache.GetData()?.SheetSources?.GetData());
				// The frame and all requested tables are prepared in one call; on failure none of
				// them is stored.
				if (!_stampPartsProvider.TryPrepareParts(cadController, Id.AsUntyped(), stamp.FrameFormat, tableRequests.Requests, out var parts))
				{
					// A failed preparation clears the saved block ids, so the next DwgOut writes
					// an empty frame pointer and no slot pointers.
					_cadState = StampCadState.Empty;
					return;
				}

				// The requests are marked applied only after preparation succeeds, so after a
				// failure the same changes are collected again next time.
				_fillState.MarkApplied(tableRequests.Requests);
				// The whole snapshot is replaced in one volatile write, so readers in DwgOut never
				// see new parts together with an old missing-template set.
				_cadState = new StampCadState(parts, tableRequests.TablesWithMissingTemplate);
			}
		#endregion

		#region Overrides of ViewRepresentationBase<TStamp>

		/// <summary>
		///     Выполняет фактическую отрисовку графических примитивов в указанном контексте отрисовки.
		/// </summary>
		/// <param name="worldDraw"> Контекст отрисовки. </param>
		/// <param name="entityController"> Контроллер объекта, к которому принадлежит представление. </param>
		/// <param name="drawContext"> Параметры, определяющие условия отрисовки. </param>
		/// <param name="familyData"> Данные, представляющие СКД графического объекта. </param>
		/// <exception cref="ArgumentNullException"> Параметр <paramref name="worldDraw"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
		protected override bool WorldDrawImpl(IGiWorldDraw worldDraw, EntityController entityController, EntityDrawContext drawContext, TStamp familyData)
			{
				Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

				// Drawing uses only the published draw state; before it is published nothing is
				// drawn, yet the call still reports success.
				_drawState?.Draw(worldDraw, entityController.OpenCadObjectService);
				return true;
			}

		/// <summary>
		///     Читает графический объект из базы данных чертежа.
		/// </summary>
		/// <param name="idReader"> Средство для чтения свойств графического объекта. </param>
		/// <exception cref="ArgumentNullException"> Параметр <paramref name="idReader"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
		public override void DwgIn(IIdReader idReader)
			{
				Guard.ThrowIf.Argument.IsNull(idReader, nameof(idReader));

				// A drawing saved without a frame pointer leaves the current state unchanged, and
				// slot pointers are then not read at all.
				if (!idReader.TryGetHardPointer(FrameBlockHardPointerName, out ObjectId frameBlockId))
					return;

				var partsBuilder = ConstantList.CreateBuilder<StampTablePart>();
				// Every known table kind is probed, so slots are restored by their storage key
				// whatever the current stamp data requires.
				foreach (var table in StampTableKind.All)
				{
					if (idReader.TryGetHardPointer(GetSlotBlockHardPointerName(table), out var blockId))
						partsBuilder.Add(new StampTablePart(table, blockId));
				}

				// Templates are not checked on load, so the missing-template set starts empty
				// until the next preparation.
				_cadState = new StampCadState(new StampParts(frameBlockId, partsBuilder.MoveToConstant()), ConstantSet<StampTableKind>.Empty);
			}

		/// <summary>
		///     Записывает представляемый объект в базу данных чертежа.
		/// </summary>
		/// <param name="idWriter"> Средство для записи свойств графического объекта. </param>
		/// <exception cref="ArgumentNullException"> Параметр <paramref name="idWriter"/> равен <см langword="null"/> (<see langword="Nothing"/> в Visual Basic). </exception>
		public override void DwgOut(IIdWriter idWriter)
			{
				Guard.ThrowIf.Argument.IsNull(idWriter, nameof(idWriter));

				// The volatile field is read once so the frame and the tables are written from the
				// same snapshot.
				var cadState = _cadState;
				idWriter.AddHardPointer(FrameBlockHardPointerName, cadState.Parts.FrameBlockId);
				foreach (var part in cadState.Parts.Tables)
					idWriter.AddHardPointer(GetSlotBlockHardPointerName(part.Table), part.BlockId);
			}

		/// <summary>
		///     Возвращает габаритный контейнер, описывающий графический объект.
		/// </summary>
		/// <param name="familyData"> Параметры графического объекта. </param>
		protected override BoundingBox3D GetBoundBoxImpl(TStamp familyData)
			{
				// With no draw state published yet, the bounds are None rather than an empty box
				// at the origin.
				return _drawState?.BoundBox ?? BoundingBox3D.None;
			}

		/// <summary>
		///     Возвращает <see langword="true"/> для графического объекта "Основная надпись чертежа".
		/// </summary>
		protected override bool TryGetGripsImpl(out ViewRepresentationGripPack grips)
			{
				// A single grip, index 0, moves the whole stamp by translation in viewport
				// location mode.
				grips = new ViewRepresentationGripPack(ConstantList.Create(new InstanceGrip(Id.AsUntyped(), 0, Transformation.Translation, GripMode.ViewportLocation)));
				return true;
			}

		protected override Position3D[] SubGetOsnapPointsImpl(EntityController entityController, OsnapMode osnapMode, GsMarker gsSelectionMark, Position3D pickPoint, Position3D lastPoint, TransformationMatrix viewXform, TStamp familyData)
			{
				// Read once into a local so the null check and the corner query use the same
				// snapshot.
				var drawState = _drawState;
				if (drawState == null || drawState.BoundBox.IsNone())
					return Array.Empty<Position3D>();

				return drawState.BoundBox.GetCorners();
			}
		#endregion

		#region Private methods.
		/// <summary>
		///     Создает перечень типов таблиц для данных о графическом объекте.
		/// </summary>
		private ConstantList<StampTableKind> CreateTables(TStamp stamp)
			{
				// The title block table comes first, then inventory, approval and page numbering;
				// the extension methods decide whether each optional table is added.
				var builder = ConstantList.CreateBuilder<StampTableKind>();

				builder.Add(GetTitleBlockTable(stamp));
				builder.AddInventoryTable(stamp.InventoryStamp);
				builder.AddApprovalTables(stamp.ApprovalStamp);
				builder.AddPageNumberingTable(stamp.PageNumberingStamp);

				return builder.MoveToConstant();
			}

		/// <summary>
		///     Формирует ключ, под которым в свойствах представления сохраняется идентификатор блока слота таблицы.
		/// </summary>
		private static string GetSlotBlockHardPointerName(StampTableKind table) => SlotBlockHardPointerNamePrefix + table.StorageKey;

		/// <summary>
		///     Возвращает таблицу основной надписи по данным графического объекта.
		/// </summary>
		protected abstract StampTableKind GetTitleBlockTable(TStamp stamp);
        #endregion
    }
