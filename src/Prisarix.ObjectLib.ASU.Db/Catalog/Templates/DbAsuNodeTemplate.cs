using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;

using Prisarix.CAE.Db;
using Prisarix.OPS.Db;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates
{
	/// <summary>
	/// Элемент дерева эталонного АСУ ТП узла связи.
	/// </summary>
	[Studio.Reflection.ItemSerializable]
	[Data.DataType(Name = "AsuNodeTemplate", 
		Text = AsuDbLocalizationDictionary.КомплексыАвтоматизации,
		Category = AsuDbLocalizationDictionary.Устройства_КомплексыАвтоматизации,
		Application = new [] { Studio.ApplicationTypeEnum.CAE })]
	public sealed class DbAsuNodeTemplate : DbMaterialSet.DbUtilitySet
	{
		internal const Double NoReserve = 0.0;

		private int _lastUnitId;

		private String _instancePrefix = String.Empty;



		/// <summary>
		/// Инициализирует новый экземпляр DbAsuNodeTemplate.
		/// </summary>
		public DbAsuNodeTemplate()
		{
			Name = AsuDbLocalizationDictionary.КомплексАвтоматизации.GetLocalizedString();
		}


		/// <summary>
		/// Возвращает типы устройств, которые можно вставить в эталонный комплекс.
		/// </summary>
		public static ImmutableArray<Type> DeviceTypes { get; } = ImmutableArray.Create(
			typeof(DbAsuSensor),
			typeof(DbAsuSwitchingDevice),
			typeof(Prisarix.OPS.Db.DbTables.DbDevices.DbOpsExecutiveDevice),
			typeof(Prisarix.OPS.Db.DbTables.DbDevices.DbOpsController));

		/// <summary>
		/// Диалог редактирования сигналов шаблона. Предоставляется приложением АСУ; не сериализуется.
		/// </summary>
		public static ITemplateSignalsDialog SignalsDialog { private get; set; }


		/// <summary>
		/// Префикс имени экземпляра комплекса АСУ ТП устройств ввода-вывода.
		/// </summary>
		[Reflection.PropertyOrder(7)]
		[Data.DataFieldPrimitive(Name = "InstancePrefix", Text = AsuDbLocalizationDictionary.ПрефиксИменКомплексов, Category = PlatformLocalizationDictionary.ПолеДанных)]
		public String InstancePrefix
		{
			get { return _instancePrefix; }
			set
			{
				// Null is rejected; an empty prefix is allowed and is the initial value.
				Guard.ThrowIf.Argument.IsNull(value, nameof(value));
				_instancePrefix = value;
			}
		}

		/// <summary>
		/// Последний назначенный идентификатор устройства в пределах шаблона.
		/// Берётся максимум из этого поля и фактических юнитов.
		/// </summary>
		[Data.DatabaseSerializable]
		public int LastUnitId
		{
			// Ids are never reused: the stored value covers units already removed, and the live
			// maximum covers units loaded or added without updating the field. With no units,
			// DefaultIfEmpty yields 0, so stored 5 with units 2 and 7 gives 7.
			get { return Math.Max(_lastUnitId, Units.Select(unit => unit.UnitId).DefaultIfEmpty().Max()); }
			set { _lastUnitId = value; }
		}

		/// <summary>
		/// Устройства эталонного комплекса.
		/// </summary>
		public ImmutableArray<DbAsuNodeTemplateUnit> Units
		{
			get { return Children.OfType<DbAsuNodeTemplateUnit>().ToImmutableArray(); }
		}

		/// <summary>
		/// Контроллеры эталонного комплекса, для которых выбрано устройство каталога.
		/// </summary>
		public ImmutableArray<DbAsuNodeTemplateController> Controllers
		{
			get { return Children.OfType<DbAsuNodeTemplateController>().Where(unit => unit.Device != null).ToImmutableArray(); }
		}

		/// <summary>
		/// Модули эталонного комплекса, для которых выбрано устройство каталога.
		/// </summary>
		public ImmutableArray<DbAsuNodeTemplateModule> Modules
		{
			get { return Children.OfType<DbAsuNodeTemplateModule>().Where(unit => unit.Device != null).ToImmutableArray(); }
		}

		/// <summary>
		/// Устройства, стоящие в комплексе среди остальных его устройств.
		/// </summary>
		public ImmutableArray<DbAsuNodeTemplateUnit> StandingUnits
		{
			get
			{
				ImmutableArray<DbAsuNodeTemplateUnit> units = Units;
				// The full unit list is passed so each unit can decide whether it stands by
				// looking at the others.
				return units.Where(unit => unit.StandsAmong(units)).ToImmutableArray();
			}
		}

		/// <summary>
		/// Связи устройств связи комплекса.
		/// </summary>
		public ImmutableArray<DbAsuNodeTemplateLink> Links
		{
			get { return Children.OfType<DbAsuNodeTemplateLink>().ToImmutableArray(); }
		}

		/// <summary>
		/// Пары сигнала и порта приёма.
		/// </summary>
		public ImmutableArray<TemplateLink> LinkData
		{
			get
			{
				return Links
					.Select(link => new TemplateLink(link.SignalUnitId, link.TrainId, link.ControllerUnitId, link.PortId, link.SortOrder))
					.ToImmutableArray();
			}
		}

		/// <summary>
		/// Тексты сигналов. Пустые замены не хранятся — отсутствие записи означает текст по умолчанию.
		/// </summary>
		public ImmutableArray<DbAsuNodeTemplateSignal> SignalTexts
		{
			get { return Children.OfType<DbAsuNodeTemplateSignal>().ToImmutableArray(); }
		}

		/// <summary>
		/// Сигналы полевых устройств комплекса — связи выбранных для них устройств каталога.
		/// </summary>
		public ImmutableArray<AsuTemplateConnection> Connections
		{
			get
			{
				ImmutableArray<DbAsuNodeTemplateUnit> units = Units;
				ImmutableArray<AsuTemplateConnection>.Builder result = ImmutableArray.CreateBuilder<AsuTemplateConnection>();

				for (Int32 unitIndex = 0; unitIndex < units.Length; unitIndex++)
				{
					DbAsuNodeTemplateUnit unit = units[unitIndex];
					// Only field devices with a chosen catalog device give signals; unitIndex is
					// the position among all units, not only field devices.
					if (!(unit is DbAsuNodeTemplateFieldDevice))
						continue;

					Data.IDbObject device = unit.CatalogDevice;
					if (device == null)
						continue;

					ImmutableArray<OPS.Db.DbTables.TrainDevices.DbOpsTrainKitItem> connections = device.Connections();
					for (Int32 index = 0; index < connections.Length; index++)
					{
						result.Add(new AsuTemplateConnection(unitIndex, unit, device, index, connections[index]));
					}
				}

				return result.ToImmutable();
			}
		}

		/// <summary>
		/// Устройство ввода-вывода, сигнал которого принимается указанной связью.
		/// </summary>
		public DbAsuNodeTemplateUnit HolderOf(DbAsuNodeTemplateUnit unit, OPS.Db.DbTables.TrainDevices.DbOpsTrainKitItem connection)
		{
			Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
			Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

			DbAsuNodeTemplateLink link = Links.FirstOrDefault(item => item.SignalUnitId == unit.UnitId && item.TrainId == connection.TrainId);
			// Null when no link carries this signal or its controller or module is gone or has no
			// catalog device.
			return link == null ? null : DeviceUnitOf(link)?.HolderIn(this);
		}

		/// <summary>
		/// Заменяет связи комплекса; связи устройств без выбранного устройства каталога сохраняются.
		/// </summary>
		public void ReplaceLinks(ImmutableArray<TemplateLink> links)
		{
			// Links from units without a catalog device are kept, because those units have no
			// connections and cannot appear in the incoming set; all other links are replaced
			// wholesale.
			foreach (DbAsuNodeTemplateLink link in Links.Where(link => !IsWithoutDevice(link.SignalUnitId)).ToArray())
			{
				Children.Remove(link);
			}

			foreach (TemplateLink link in links)
			{
				Children.Add(new DbAsuNodeTemplateLink
				{
					SignalUnitId = link.SignalUnitId,
					TrainId = link.TrainId,
					ControllerUnitId = link.DeviceUnitId,
					PortId = link.PortId,
					SortOrder = link.SortOrder
				});
			}

			OnStructureChanged();
		}

		/// <summary>
		/// Назначает модулю комплекса номер порта.
		/// </summary>
		public void SetHostPort(DbAsuNodeTemplateModule module, Int32 portId)
		{
			Guard.ThrowIf.Argument.IsNull(module, nameof(module));

			module.HostPortId = portId;
			OnStructureChanged();
		}

		/// <summary>
		/// Удаляет устройство из эталонного комплекса.
		/// </summary>
		public void RemoveUnit(DbAsuNodeTemplateUnit unit)
		{
			Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));

			Children.Remove(unit);
		}


		/// <summary>
		/// Есть ли в комплексе устройство с указанным идентификатором, для которого не выбрано устройство каталога.
		/// </summary>
		private Boolean IsWithoutDevice(Int32 unitId)
		{
			DbAsuNodeTemplateUnit unit = Units.FirstOrDefault(other => other.UnitId == unitId);
			return unit != null && unit.CatalogDevice == null;
		}

		/// <summary>
		/// Текст сигнала связи из шаблона. Нет строки — пустой текст.
		/// </summary>
		public AsuSignalText TextOf(DbAsuNodeTemplateUnit unit, OPS.Db.DbTables.TrainDevices.DbOpsTrainKitItem connection)
		{
			Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
			Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

			return TextItemOf(unit, connection)?.ToSignalText() ?? AsuSignalText.Empty;
		}

		internal void SetText(DbAsuNodeTemplateUnit unit, OPS.Db.DbTables.TrainDevices.DbOpsTrainKitItem connection, AsuSignalText text)
		{
			Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
			Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
			Guard.ThrowIf.Argument.IsNull(text, nameof(text));

			DbAsuNodeTemplateSignal signal = TextItemOf(unit, connection);
			// An empty text is never stored as a row: with no row, an empty text is a no-op, and
			// with a row, an empty text removes it, so a missing row means the default text.
			if (signal == null)
			{
				if (text.IsEmpty)
					return;

				signal = new DbAsuNodeTemplateSignal { UnitId = unit.UnitId, TrainId = connection.TrainId };
				signal.TakeText(text);
				Children.Add(signal);
				return;
			}

			if (text.IsEmpty)
			{
				Children.Remove(signal);
				return;
			}

			// The text is refreshed and the structure change raised only in this branch; adds and
			// removes above go through Children and do not call OnStructureChanged here.
			signal.TakeText(text);
			signal.RefreshText();
			OnStructureChanged();
		}

		private DbAsuNodeTemplateSignal TextItemOf(DbAsuNodeTemplateUnit unit, OPS.Db.DbTables.TrainDevices.DbOpsTrainKitItem connection)
		{
			return SignalTexts.FirstOrDefault(text => text.UnitId == unit.UnitId && text.TrainId == connection.TrainId);
		}

		/// <summary>
		/// Заменяет тексты сигналов комплекса; пустые тексты удаляются.
		/// </summary>
		public void ReplaceTexts(ImmutableArray<TemplateSignalText> texts)
		{
			// As with links, texts of units without a catalog device survive the replace; the rest
			// are rebuilt only from non-empty incoming texts.
			foreach (DbAsuNodeTemplateSignal text in SignalTexts.Where(text => !IsWithoutDevice(text.UnitId)).ToArray())
			{
				Children.Remove(text);
			}

			foreach ((AsuTemplateConnection connection, AsuSignalText text) in texts)
			{
				if (text.IsEmpty)
					continue;

				DbAsuNodeTemplateSignal signal = new DbAsuNodeTemplateSignal { UnitId = connection.Unit.UnitId, TrainId = connection.Connection.TrainId };
				signal.TakeText(text);
				Children.Add(signal);
			}

			OnStructureChanged();
		}

		/// <summary>
		/// Добавляет устройство в эталонный комплекс.
		/// </summary>
		public TUnit AddUnit<TUnit>(TUnit unit) where TUnit : DbAsuNodeTemplateUnit
		{
			Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
			// A unit must already name a catalog device; its utility type id is taken from the
			// registered data source of the device object's type, which throws if that type has no
			// source.
			Guard.ThrowIf.Argument.IsNull(unit.CatalogDevice, nameof(unit));

			// The new id is taken before the unit joins Children, so the numbering run on add sees
			// a free id and keeps it.
			unit.UnitId = LastUnitId + 1;
			unit.UtilityTypeId = DataSource.DataTypedSources[unit.UtilityObject.GetType()].Name;
			Children.Add(unit);
			return unit;
		}

		/// <summary>
		/// Копирует устройство эталонного комплекса вместе с текстами его сигналов.
		/// </summary>
		public TUnit CopyUnit<TUnit>(TUnit original) where TUnit : DbAsuNodeTemplateUnit
		{
			Guard.ThrowIf.Argument.IsNull(original, nameof(original));

			// Returns default when the unit cannot be copied into this template or the copy is of
			// a different type than requested.
			if (!(original.CopyIn(this) is TUnit copy))
				return default;

			// The copy gets a fresh id before texts are cloned, so its texts attach to the copy
			// rather than to the original.
			copy.UnitId = LastUnitId + 1;
			// A non-empty position gets the next free number on the same stem, so copying "A1" in
			// a template that already has "A1" yields a new "A" number.
			if (original.Position.Length > 0)
				copy.Position = NumberedNames.Next(PositionStem(original.Position), Units.Select(unit => unit.Position));
			Children.Add(copy);

			ImmutableArray<DbAsuNodeTemplateSignal> texts = SignalTexts.Where(text => text.UnitId == original.UnitId).ToImmutableArray();
			foreach (DbAsuNodeTemplateSignal text in texts)
			{
				DbAsuNodeTemplateSignal signal = new DbAsuNodeTemplateSignal { UnitId = copy.UnitId, TrainId = text.TrainId };
				signal.TakeText(text.ToSignalText());
				Children.Add(signal);
			}

			// Adding the copy alone raises no structure change here; one is raised only when texts
			// were cloned.
			if (!texts.IsEmpty)
				OnStructureChanged();

			return copy;
		}

		/// <summary>
		/// Может ли устройство быть скопировано в этот комплекс.
		/// </summary>
		public Boolean CanCopy(DbAsuNodeTemplateUnit unit)
		{
			Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));

			return unit.CanCopyIn(this);
		}

		/// <summary>
		/// Основа номера позиции — начало позиции до первой цифры: «A1» → «A», «W70» → «W».
		/// </summary>
		private static String PositionStem(String position)
		{
			// Stops at the first digit, so "AB12C" gives "AB" and a position starting with a digit
			// gives an empty stem.
			return new String(position.TakeWhile(character => !Char.IsDigit(character)).ToArray());
		}


		/// <summary>
		/// Устройства, допустимые в эталонном комплексе, — типы устройств и таблицы стоечных модулей каталога.
		/// </summary>
		public override List<Type> GetUtilityTypes()
		{
			return DeviceTypes.Concat(CabinetKind.Instance.StandingModuleTables).ToList();
		}

		/// <summary>
		/// Пункты контекстного меню: добавление устройства и редактирование сигналов шаблона.
		/// </summary>
		public override List<Studio.Tree.ContextMenuCommandItem> GetMenuItems(Boolean isReadOnly)
		{
			List<Studio.Tree.ContextMenuCommandItem> items = new List<Studio.Tree.ContextMenuCommandItem>();

			if (isReadOnly)
				return items;

			items.Add(new Studio.Tree.ContextMenuCommandItem("_addItem", PlatformLocalizationDictionary.Добавить, Platform.Images.Новый,
				_ => AddUnit()));

			// The signals item appears only when some field device has signals and the application
			// has supplied a dialog.
			if (!Connections.IsEmpty && SignalsDialog != null)
			{
				// The dialog is captured when the menu is built, so a later change of
				// SignalsDialog does not affect an open menu.
				ITemplateSignalsDialog dialog = SignalsDialog;
				items.Add(new Studio.Tree.ContextMenuCommandItem("_editSignals", AsuDbLocalizationDictionary.СигналыШаблона, Prisarix.OPS.OpsImages.OpsImages.ПеречеьСвязейЭкземпляра,
					_ => dialog.Show(this)));
			}

			return items;
		}

		/// <summary>
		/// Сигнал связи, откуда она получает данные, или Null, если связи нет в комплексе.
		/// </summary>
		internal AsuTemplateConnection? SignalOf(DbAsuNodeTemplateLink link)
		{
			Guard.ThrowIf.Argument.IsNull(link, nameof(link));

			return SignalOf(link.SignalUnitId, link.TrainId);
		}

		internal AsuTemplateConnection? SignalOf(Int32 unitId, Int32 trainId)
		{
			foreach (AsuTemplateConnection connection in Connections)
			{
				if (connection.Unit.UnitId == unitId && connection.Connection.TrainId == trainId)
					return connection;
			}
			return null;
		}

		/// <summary>
		/// Устройство ввода-вывода, в приёмники которого подключена связь, или Null, если оно отсутствует.
		/// </summary>
		internal DbAsuNodeTemplateUnit DeviceUnitOf(DbAsuNodeTemplateLink link)
		{
			Guard.ThrowIf.Argument.IsNull(link, nameof(link));

			// Only controllers and modules with a catalog device are searched, so a link to a unit
			// without a device yields null.
			return Controllers.Concat<DbAsuNodeTemplateUnit>(Modules).FirstOrDefault(device => device.UnitId == link.ControllerUnitId);
		}

		/// <summary>
		/// Подпись порта приёма связи или пустая строка, если такого порта нет у устройства.
		/// </summary>
		internal String PortLabelOf(DbAsuNodeTemplateLink link)
		{
			Guard.ThrowIf.Argument.IsNull(link, nameof(link));

			// Labels are computed for the whole port list, because a port's label depends on the
			// other ports of the device.
			ImmutableArray<OPS.Db.DbTables.TrainDevices.DbOpsTrainKitItem> ports = DeviceUnitOf(link)?.PortsIn(this) ?? ImmutableArray<OPS.Db.DbTables.TrainDevices.DbOpsTrainKitItem>.Empty;
			for (Int32 index = 0; index < ports.Length; index++)
			{
				if (ports[index].TrainId == link.PortId)
					return PortLabels.Of(ports)[index];
			}
			return String.Empty;
		}

		/// <summary>
		/// Обновляет тексты связей и сигналов комплекса.
		/// </summary>
		internal void RefreshLinkTexts()
		{
			foreach (DbAsuNodeTemplateLink link in Links)
			{
				link.RefreshText();
			}

			foreach (DbAsuNodeTemplateSignal signal in SignalTexts)
			{
				signal.RefreshText();
			}
		}

		/// <summary>
		/// Обновление состава с перенумерацией устройств без номера или с повторяющимся номером.
		/// </summary>
		protected override void OnRefresh()
		{
			base.OnRefresh();
			NumberUnits();
		}

		/// <summary>
		/// Коллекция элементов с автоматической нумерацией устройств.
		/// </summary>
		protected override Studio.Tree.IItemCollection<Studio.Tree.IItem> CreateItemCollection()
		{
			return new UnitNumbering(this);
		}


		/// <summary>
		/// Коллекция дочерних элементов комплекса с нумерацией устройств при их добавлении.
		/// </summary>
		private sealed class UnitNumbering : Studio.Tree.ItemCollection<Studio.Tree.Item>
		{
			private readonly DbAsuNodeTemplate _template;

			public UnitNumbering(DbAsuNodeTemplate template)
				: base(template)
			{
				Guard.ThrowIf.Argument.IsNull(template, nameof(template));
				_template = template;
			}

			protected override void OnChildAdded(Studio.Tree.Item item)
			{
				Guard.ThrowIf.Argument.IsNull(item, nameof(item));
				// Numbering runs before the base handler, so listeners notified of the addition
				// already see unique ids.
				_template.NumberUnits();
				base.OnChildAdded(item);
			}

			protected override void OnChildInsert(Int32 index, Studio.Tree.Item item)
			{
				Guard.ThrowIf.Argument.IsNull(item, nameof(item));
				_template.NumberUnits();
				base.OnChildInsert(index, item);
			}

			protected override void OnChildrenRefresh()
			{
				_template.NumberUnits();
				base.OnChildrenRefresh();
			}

			protected override void OnChildBeforeRemove(Studio.Tree.Item item)
			{
				Guard.ThrowIf.Argument.IsNull(item, nameof(item));

				if (item is DbAsuNodeTemplateUnit unit)
					_template._lastUnitId = Math.Max(_template._lastUnitId, unit.UnitId);

				base.OnChildBeforeRemove(item);
			}
		}


		private void NumberUnits()
		{
			HashSet<Int32> used = new HashSet<Int32>();
			// Renumbering starts after the highest id in use, so a unit with a duplicate id never
			// gets an id another unit already has; ids 3, 3, 0 with LastUnitId 3 become 3, 4, 5.
			Int32 next = LastUnitId + 1;

			foreach (DbAsuNodeTemplateUnit unit in Units)
			{
				// The first unit keeps a repeated id and later ones are renumbered; ids of zero or
				// below count as unassigned.
				if (unit.UnitId <= 0 || !used.Add(unit.UnitId))
				{
					unit.UnitId = next++;
					used.Add(unit.UnitId);
				}
			}
		}

		private void AddUnit()
		{
			Prisarix.Data.IDataObject item = DataSource.UserSelect(GetUtilityTypes().ToArray(), Data.TreeState.Default);
			if (item != null && ((Prisarix.Reflection.IItemObject)item).Object is Data.IDbObject unit)
				AddUnit(DbAsuNodeTemplateUnit.For(unit));
		}
	}
}
