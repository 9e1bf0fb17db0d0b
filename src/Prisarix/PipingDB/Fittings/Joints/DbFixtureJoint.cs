/*
 * Defines a joint kit whose tube count follows its connection method and whose category text
 * follows its joint type. Changing ConnectionMethod or JointType outside DB serialization first
 * rebuilds the tubes in the inherited Branches container, and only then stores the new value
 * through SetCategoryChangedValue. Reference properties hold the individual fittings, and Fixture
 * reaches them through PipeFixtureTypeHelper using the current JointType. Each editable property
 * has a read-only twin at the same PropertyOrder, and the two carry opposite auto-fill visibility
 * filters.
 */
using System;
using Prisarix.WS.DbObjects;
using Prisarix.Kit.Reflection;
using Prisarix.PipingDB.PropertyVisible;
using Prisarix.PipingDB.Valves;
using Prisarix.Studio.Reflection;
using Prisarix.PipingDB.Environment;
using Prisarix.PipingDB.Localization;
using Prisarix.Graphic.Db;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Studio.Tree;
using Prisarix.PipingDB.CalcData;
using System.ComponentModel;
using Prisarix.Utils;
using Prisarix.Reflection;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.PipingDB.Fittings.Joints
{
	/// <summary>
	/// Класс узла соединения.
	/// </summary>
	[ItemSerializable, DataType(Text = PipingDBLocalizationDictionary.УзлыСоединения, Category = PipingDBLocalizationDictionary.Устройства_ВидыСоединений)]
	public sealed class DbFixtureJoint : DbTubeBaseJoint, IDbTubeJoint
	{
		#region Свойства
		
		/// <summary>
		/// Backing field, written only through SetCategoryChangedValue in the setter, which keeps
		/// Category in step with it.
		/// </summary>
		private PipeFixtureType _jointType;
		
		/// <summary>
		/// Тип узла.
		/// </summary>
		[Property(Text = PipingDBLocalizationDictionary.ТипУзла, Category = PlatformLocalizationDictionary.РеквизитыЭлемента), DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsNotAutoFill)), DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТипУзла, Category = PlatformLocalizationDictionary.РеквизитыЭлемента), PropertyOrder(103)]
		public PipeFixtureType JointType
		{
			get { return _jointType; }
			set
			{
				// Tubes are rebuilt only on a real change, so DB deserialization and assigning the
				// same value both skip it. The count comes from the stored ConnectionMethod, so a
				// JointType change with Passage still rebuilds 2 tubes.
				if (!IsDbSerialization && value != _jointType)
					Branches.CreateTubes(GetTubeCount());

				// Stored after the rebuild. Category reads this value, so it changes together with
				// it.
				SetCategoryChangedValue(ref _jointType, value);
			}
		}

		/// <summary>
		/// Тип узла.
		/// </summary>
		[DynamicPropertyFilter(typeof (PropertyVisible.PropertyVisible.IsAutoFill)), DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТипУзла, Category = PlatformLocalizationDictionary.РеквизитыЭлемента, ReadOnly = true), PropertyOrder(103)]
		public PipeFixtureType JointTypePrp { get { return JointType; } }

		/// <summary>
		/// Backing field that decides how many tubes GetTubeCount reports.
		/// </summary>
		private ConnectionMethodType _connectionMethod;
		
		/// <summary>
		/// Способ подключения.
		/// </summary>
		[Property(Text = PipingDBLocalizationDictionary.СпособПодключения, Category = PlatformLocalizationDictionary.РеквизитыЭлемента), DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsNotAutoFill)), DataFieldPrimitive(Text = PipingDBLocalizationDictionary.СпособПодключения, Category = PlatformLocalizationDictionary.РеквизитыЭлемента), PropertyOrder(104)]
		public ConnectionMethodType ConnectionMethod
		{
			get { return _connectionMethod; }
			set
			{
				// The guard is the same as for JointType, but the new value is passed explicitly
				// because _connectionMethod still holds the old one here. For example, switching
				// from DeadEnd to Passage calls CreateTubes(2), while GetTubeCount() would still
				// return 1.
				if (!IsDbSerialization && value != _connectionMethod)
					Branches.CreateTubes(GetTubeCount(value));

				// Stored only after CreateTubes succeeds, so an unsupported value that throws in
				// GetTubeCount leaves the field unchanged.
				SetCategoryChangedValue(ref _connectionMethod, value);
			}
		}
		
		/// <summary>
		/// Способ подключения.
		/// </summary>
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsAutoFill)), DataFieldPrimitive(Text = PipingDBLocalizationDictionary.СпособПодключения, Category = PlatformLocalizationDictionary.РеквизитыЭлемента, ReadOnly = true), PropertyOrder(104)]
		public ConnectionMethodType ConnectionMethodPrp { get { return ConnectionMethod; } }

		/// <summary>
		/// Base-class hook that OnCreateInDb and the JointType setter call. It depends only on the
		/// stored ConnectionMethod.
		/// </summary>
		protected override int GetTubeCount()
		{
			return GetTubeCount(ConnectionMethod);
		}

		private int GetTubeCount(ConnectionMethodType connectionMethodType)
		{
			// Maps a connection method to a tube count: Passage gives 2 and DeadEnd gives 1.
			switch (connectionMethodType)
			{
				case ConnectionMethodType.Passage:
					return 2;
				case ConnectionMethodType.DeadEnd:
					return 1;
				default:
					// Any other value throws, including a cast integer outside the enum. This
					// happens in the ConnectionMethod setter before storing, and in OnCreateInDb
					// if such a value is already stored.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Computed each time from JointCategory and the enum string value of JointType via
		/// StringUtils.CombineCategory. The setter discards assignments, so Category can only
		/// change through those two properties.
		/// </summary>
		public override string Category
		{
			get
			{
				return StringUtils.CombineCategory(
					JointCategory,
					EnumManager.GetStringValue(JointType));
			}

			set
			{

			}
		}

		/// <summary>
		/// Прочистка.
		/// </summary>
		[DbReferenceField, PropertyOrder(204), DynamicPropertyFilter(typeof (PropertyVisible.PropertyVisible.IsCleanoutEndType)), DataFieldParent(Text = PipingDBLocalizationDictionary.Прочистка, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
		public DbCleanoutEnd CleanoutEnd { get; set; }
		
		/// <summary>
		/// Ревизия.
		/// </summary>
		[DbReferenceField, PropertyOrder(206), DynamicPropertyFilter(typeof (PropertyVisible.PropertyVisible.IsCleanoutType)), DataFieldParent(Text = PipingDBLocalizationDictionary.Ревизия, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
		public DbCleanout Cleanout { get; set; }
		
		/// <summary>
		/// Задвижка.
		/// </summary>
		[DbReferenceField, PropertyOrder(208), DynamicPropertyFilter(typeof (PropertyVisible.PropertyVisible.IsBoltType)), DataFieldParent(Text = PipingDBLocalizationDictionary.Задвижка, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
		public DbBolt Bolt { get; set; }
		
		/// <summary>
		/// Клапан.
		/// </summary>
		[DbReferenceField, PropertyOrder(208), DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsValveType)), DataFieldParent(Text = PipingDBLocalizationDictionary.Клапан, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
		public DbValve Valve { get; set; }
		
		/// <summary>
		/// Регулятор давления.
		/// </summary>
		[DbReferenceField, PropertyOrder(208), DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsHeadRegulatorType)), DataFieldParent(Text = PipingDBLocalizationDictionary.РегуляторДавления, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
		public DbHeadRegulator HeadRegulator { get; set; }
		
		/// <summary>
		/// Кран.
		/// </summary>
		[DbReferenceField, PropertyOrder(210), DynamicPropertyFilter(typeof (PropertyVisible.PropertyVisible.IsTapType)), DataFieldParent(Text = PipingDBLocalizationDictionary.КраныИВентиля, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
		public DbTap Tap { get; set; }
		
		/// <summary>
		/// Насос.
		/// </summary>
		[DbReferenceField, PropertyOrder(212), DynamicPropertyFilter(typeof (PropertyVisible.PropertyVisible.IsPumpType)), DataFieldParent(Text = PipingDBLocalizationDictionary.Насос, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
		public DbPump Pump { get; set; }

		/// <summary>
		/// Счетчик воды.
		/// </summary>
		[DbReferenceField, PropertyOrder(214), DynamicPropertyFilter(typeof (PropertyVisible.PropertyVisible.IsWaterGaugeType)), DataFieldParent(Text = PipingDBLocalizationDictionary.СчетчикВоды, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
		public DbWaterGauge WaterGauge { get; set; }
		
		/// <summary>
		/// Грязевик.
		/// </summary>
		[DbReferenceField, PropertyOrder(214), DynamicPropertyFilter(typeof (PropertyVisible.PropertyVisible.IsSumpType)), DataFieldParent(Text = DataBaseLocalizationDictionary.Грязевик, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
		public DbSump Sump { get; set; }
		
		/// <summary>
		/// Термометр.
		/// </summary>
		[DbReferenceField, PropertyOrder(215), DynamicPropertyFilter(typeof (PropertyVisible.PropertyVisible.IsThermometerType)), DataFieldParent(Text = PipingDBLocalizationDictionary.Термометр, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
		public DbThermometer Thermometer { get; set; }
		
		/// <summary>
		/// Манометр.
		/// </summary>
		[DbReferenceField, PropertyOrder(216), DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsManometerType)), DataFieldParent(Text = PipingDBLocalizationDictionary.Манометр, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
		public DbManometer Manometer { get; set; }

		/// <summary>
		/// Виброкомпенсатор.
		/// </summary>
		[DbReferenceField, PropertyOrder(217), DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsVibrationCompensatorType)), DataFieldParent(Text = PipingDBLocalizationDictionary.Виброкомпенсатор, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
		public DbVibrationCompensator VibrationCompensator { get; set; }

		/// <summary>
		/// Not backed by its own field. Every read and write goes through PipeFixtureTypeHelper
		/// with JointType as it is at call time, so the object reached can differ after JointType
		/// changes.
		/// </summary>
		public DbFixture Fixture
		{
			get { return PipeFixtureTypeHelper.GetFixture(this, JointType); }
			set { PipeFixtureTypeHelper.SetFixture(this, JointType, value); }
		}

		/// <summary>
		/// Gives the database id of the object Fixture resolves to, or a sentinel when there is
		/// none.
		/// </summary>
		public int GetJointElementDbId()
		{
			// Returns -1 when Fixture is null, otherwise its DbId.
			return Fixture?.DbId ?? -1;
		}

		#endregion
	}
}
