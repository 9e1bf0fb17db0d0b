using System;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.CadInterop.Services;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using CadPrimitivesFactory = Eldeza.CadPlatform.CadPrimitivesFactory;

namespace Eldeza.CadTableView
{
	/// <summary>
	/// Заполнитель страниц размещённой таблицы.
	/// </summary>
	internal sealed class PlacedTablePagesFiller : IPlacedTablePagesFiller
	{
		/// <summary>
		/// Used as the starting capacity when reading tables, so the builder grows only as tables
		/// are found.
		/// </summary>
		private const int SingleMcTablePage = 0;

		private readonly IConcurrentTablePaginator _paginator;
		private readonly IConcurrentMcTableRebuilder _rebuilder;
		private readonly IDrawnRowHeightsMeasurer _measurer;

		/// <summary>
		/// Identifies the block record that _appliedPages describes; ObjectId.Null means the cached
		/// pages cannot be trusted.
		/// </summary>
		private ObjectId _blockTableRecordId;
		/// <summary>
		/// Tables created or edited by the last successful fill, with the page each one now shows.
		/// </summary>
		private ConstantList<PlacedTableAppliedPage> _appliedPages;

		/// <summary>
		/// Создаёт заполнитель страниц размещённой таблицы.
		/// </summary>
		/// <param name="paginator">Предварительный таблицепагинатор таблиц.</param>
		/// <param name="rebuilder">Перестроитель таблиц САПР.</param>
		/// <param name="measurer">Измеритель реально отрисованных высот строк.</param>
		public PlacedTablePagesFiller(IConcurrentTablePaginator paginator, IConcurrentMcTableRebuilder rebuilder, IDrawnRowHeightsMeasurer measurer)
		{
			Guard.ThrowIf.Argument.IsNull(paginator);
			Guard.ThrowIf.Argument.IsNull(rebuilder);
			Guard.ThrowIf.Argument.IsNull(measurer);

			_paginator = paginator;
			_rebuilder = rebuilder;
			_measurer = measurer;
			_blockTableRecordId = ObjectId.Null;
			_appliedPages = ConstantList<PlacedTableAppliedPage>.Empty;
		}

		/// <summary>
		/// Заполняет страницы размещённой таблицы.
		/// </summary>
		/// <param name="cadController">Контроллер объектов САПР.</param>
		/// <param name="blockTableRecordId">Идентификатор записи блока рабочей области.</param>
		/// <param name="structure">Графическая структура таблицы.</param>
		/// <param name="paging">Параметры состоявшейся разбивки.</param>
		/// <returns>Страницы размещённой таблицы.</returns>
		public ConstantList<PlacedTablePage> Fill(CadController cadController, ObjectId blockTableRecordId, TableRenderStructure structure, TablePaging paging)
		{
			Guard.ThrowIf.Argument.IsNull(structure);
			Guard.ThrowIf.Argument.IsNull(paging);
			Guard.ThrowIf.Precondition.Failed(!blockTableRecordId.IsNull, $"{nameof(blockTableRecordId)} is null");

			var openCadObjectService = cadController.OpenCadObjectService;
			using var recordCookie = openCadObjectService.OpenOrThrow<IDbBlockTableRecord>(blockTableRecordId, OpenMode.ForWrite);
			var record = recordCookie.Object;
			// The cached pages are reused only for the same block record as the last successful
			// fill. Otherwise every table found in the record is treated as showing unknown
			// content, so the plan cannot assume any of them already matches a page.
			var currentAppliedPages = blockTableRecordId.Equals(_blockTableRecordId) ? _appliedPages : ToUnknownPages(ReadTables(openCadObjectService, record));
			var database = ((ICadDbObjectReadOnly)record).GetDatabase();
			// Undo recording stays off while tables are rebuilt, moved and erased; the scope ends
			// before the method returns.
			using (database.DisableUndoRecording())
			{
				var pageWidth = structure.VisibleWidth();
				var pagination = paging.PaginationFor(pageWidth);
				// A zero first-page height means no page limit, so the whole table goes on one
				// page and drawn row heights are not measured.
				var pages = pagination.FirstPageMaxHeight.Equals(Distance.Zero)
					? _paginator.OnePage(structure)
					: _paginator.Paginate(structure, pagination, paging.OtherPageSlotsFor(pageWidth), _measurer.Measure(cadController, database, record, structure));
				// The plan pairs existing tables with the new pages, deciding which to keep, move,
				// refill or create and which to erase.
				var fillPlan = PlacedTablePagesFillPlan.Create(currentAppliedPages, pages);
				try
				{
					// The cache is updated only after every edit and erase succeeds.
					_appliedPages = FillPages(cadController, database, record, fillPlan);
					_blockTableRecordId = blockTableRecordId;
				}
				catch
				{
					// After a partial failure the drawing no longer matches the cache, so the
					// cache is dropped. The next call then rereads the record and treats every
					// table there as unknown.
					_blockTableRecordId = ObjectId.Null;
					throw;
				}

				return ToPlacedTablePages(pages);
			}
		}

		/// <summary>
		/// Преобразует состоявшиеся страницы под размещённую таблицу.
		/// </summary>
		/// <param name="pages">Состоявшиеся страницы.</param>
		/// <returns>Страницы размещённой таблицы.</returns>
		private static ConstantList<PlacedTablePage> ToPlacedTablePages(ConstantList<TablePage> pages)
		{
			var placedPages = ConstantList.CreateBuilder<PlacedTablePage>(pages.Count);
			foreach (var page in pages)
			{
				// Each placed page reports its origin, the visible width of its own structure and
				// its height.
				placedPages.Add(new PlacedTablePage(page.Origin, page.Structure.VisibleWidth(), page.Height));
			}

			return placedPages.MoveToConstant();
		}

		/// <summary>
		/// Заполняет страницы размещённой таблицы и удаляет лишние таблицы.
		/// </summary>
		/// <param name="cadController">Контроллер объектов САПР.</param>
		/// <param name="database">База САПР.</param>
		/// <param name="record">Запись блока рабочей области.</param>
		/// <param name="plan">План заполнения страниц размещённой таблицы.</param>
		/// <returns>Состоявшиеся страницы размещённой таблицы.</returns>
		private ConstantList<PlacedTableAppliedPage> FillPages(CadController cadController, CadDatabaseCookie database, IDbBlockTableRecord record, PlacedTablePagesFillPlan plan)
		{
			var openCadObjectService = cadController.OpenCadObjectService;
			var appliedPages = ConstantList.CreateBuilder<PlacedTableAppliedPage>(plan.PageEdits.Count);
			// Edits run in plan order, and the applied pages keep that order.
			foreach (var edit in plan.PageEdits)
			{
				using var tableCookie = OpenPageTable(openCadObjectService, record, edit);
				ApplyChange(cadController, database, tableCookie.Object, edit);
				appliedPages.Add(new PlacedTableAppliedPage(tableCookie.Object.ObjectId, edit.Page));
			}

			// Unneeded tables are erased only after every page has a table, so an erase failure
			// leaves all pages already filled.
			foreach (var tableId in plan.TablesToErase)
			{
				using var tableCookie = openCadObjectService.OpenOrThrow<IMcTable>(tableId, OpenMode.ForWrite);
				tableCookie.Object.Erase(true);
			}

			return appliedPages.MoveToConstant();
		}

		/// <summary>
		/// Читает таблицы записи блока рабочей области.
		/// </summary>
		/// <param name="openCadObjectService">Служба открытия объектов САПР.</param>
		/// <param name="record">Запись блока рабочей области.</param>
		/// <returns>Идентификаторы table-объектов.</returns>
		private static ConstantList<ObjectId> ReadTables(OpenCadObjectService openCadObjectService, IDbBlockTableRecord record)
		{
			var tables = ConstantList.CreateBuilder<ObjectId>(SingleMcTablePage);
			using var entities = openCadObjectService.OpenEntitiesOrThrow(record, OpenMode.ForRead);
			foreach (var entity in entities)
			{
				// Every entity is wrapped in a cookie so each is disposed, including entities that
				// are not tables.
				using var entityCookie = entity.ToCookie();
				if (entity is IMcTable table)
				{
					tables.Add(table.ObjectId);
				}
			}

			return tables.MoveToConstant();
		}

		/// <summary>
		/// Преобразует идентификаторы таблиц в учётные страницы неизвестного содержимого.
		/// </summary>
		/// <param name="tables">Идентификаторы т-МС.</param>
		/// <returns>Страницы неизвестного содержимого.</returns>
		private static ConstantList<PlacedTableAppliedPage> ToUnknownPages(ConstantList<ObjectId> tables)
		{
			var appliedPages = ConstantList.CreateBuilder<PlacedTableAppliedPage>(tables.Count);
			foreach (var table in tables)
			{
				// A null page marks a table whose content is unknown, so the plan must not treat
				// it as already matching a page.
				appliedPages.Add(new PlacedTableAppliedPage(table, null));
			}

			return appliedPages.MoveToConstant();
		}

		/// <summary>
		/// Открывает таблицу под запланированную страницу.
		/// </summary>
		/// <param name="openCadObjectService">Служба открытия объектов САПР.</param>
		/// <param name="record">Запись блока рабочей области.</param>
		/// <param name="edit">Правка страницы размещённой таблицы.</param>
		/// <returns>Кука т-МС.</returns>
		private static CadObjectCookie<IMcTable> OpenPageTable(OpenCadObjectService openCadObjectService, IDbBlockTableRecord record, PlacedTablePageEdit edit)
		{
			// A Create edit makes a new table in the record and ignores edit.Table; every other
			// change opens the existing table for writing.
			return edit.Change is PlacedTablePageChange.Create
				? CadPrimitivesFactory.AddMcTableTo(record.NewEntry<IMcTable>(), record.ObjectId).ToCookie()
				: openCadObjectService.OpenOrThrow<IMcTable>(edit.Table, OpenMode.ForWrite);
		}

		/// <summary>
		/// Применяет запланированное изменение страницы.
		/// </summary>
		/// <param name="cadController">Контроллер объектов САПР.</param>
		/// <param name="database">База САПР.</param>
		/// <param name="table">Т-МС.</param>
		/// <param name="edit">Правка страницы размещённой таблицы.</param>
		private void ApplyChange(CadController cadController, CadDatabaseCookie database, IMcTable table, PlacedTablePageEdit edit)
		{
			switch (edit.Change)
			{
				case PlacedTablePageChange.None:
					return;

				case PlacedTablePageChange.Move:
					Place(table, edit.Page.Origin);
					return;

				case PlacedTablePageChange.Refill:
				case PlacedTablePageChange.Create:
					// A new table and a refilled one are both rebuilt from the page structure
					// before placing, because placing reads the table as rebuilt.
					_rebuilder.Rebuild(cadController.McTableSnapshots, database, table, edit.Page.Structure, TableTextStyleNaming.Generated);
					Place(table, edit.Page.Origin);
					return;

				default:
					throw new ArgumentOutOfRangeException(nameof(edit), edit.Change, null);
			}
		}

		/// <summary>
		/// Размещает таблицу в состоявшееся исходное положение.
		/// </summary>
		/// <param name="table">Т-МС.</param>
		/// <param name="origin">Исходное положение страницы.</param>
		private static void Place(IMcTable table, Position2D origin)
		{
			// The origin is kept in meters and the drawing takes millimeters; only page 0 is
			// positioned, at Z zero.
			table.SetPageOrigin(0, new CadPoint3D(ValueObjectsAccess.Meter.ValueInMillimeter(origin.X), ValueObjectsAccess.Meter.ValueInMillimeter(origin.Y), 0.0));
			table.Update();
		}
	}
}
