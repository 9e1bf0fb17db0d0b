/*
 * A sealed radiator record that extends the space heater base with a radiator type, thermal data
 * and bottom axis positions. Changing the type raises category-change notifications around the
 * update, because the Category path is built from the type. It also reruns axis positioning, which
 * for sections derives both bottom axes from Length. Most numeric setters check their input and
 * silently keep the old value when it is out of range. Heat area and nominal heat flow density are
 * computed on each read from the current dimensions and power.
 */
using Prisarix.CAE.Db.DbDevice;

using Prisarix.CAE.Db.Eldeza.Attributes;

using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Dimensions;

using Prisarix.CAE.Model.BoM;

using Prisarix.CAE.Model.BoM.Spec;

using Prisarix.CAE.Model.Markers;

using Prisarix.Data;

using Prisarix.Data.SpecExtraEquipmentEditor;

using Prisarix.Extensions;

using Prisarix.Graphic.Interfaces;

using Prisarix.Heating.DB.DbObjects;

using static Prisarix.Heating.DB.DbObjects.PropertyVisible.PropertyVisible;

using Prisarix.Heating.DB.Localization;

using Prisarix.Kit.Reflection;

using Prisarix.PipingDB;

using Prisarix.PipingDB.Localization;

using Prisarix.Platform.Localization;

using Prisarix.Reflection;

using System;


namespace Prisarix.Heating.DbObjects

{
	[DataType(Name = "Radiator", Text = HtDbLocalizationDictionary.Радиаторы_СекцииРадиаторовИКонвекторы, Category = HtDbLocalizationDictionary.Устройства_ОтопительныеПриборы)]

	public sealed class DbRadiator : DbSpaceHeater, INotSpecExtraEquipment, IDbRadiator, IDbGraphicProvider

	{

		#region Статические свойства

		/// <summary>

		/// Ссылка на заглушку

		/// </summary>

		public static IDbObject EmptyObjRef { get; private set; }
		#endregion Статические свойства

		#region Private Properties

		/// <summary>

		/// Идентификатор твердотельного объекта

		/// </summary>

		public override IDbGraphic Db3dView => DbGraphicRef;

		/// <summary>
		/// Тип
		/// </summary>
		private RadiatorType _radiatorType;
		
		#endregion Private Properties

		#region Public Properties

		/// <summary>

		/// Тип

		/// </summary>

		[PropertyOrder(100)]
		[DataFieldPrimitive(Text = HtDbLocalizationDictionary.ТипРадиатора, Category = PlatformLocalizationDictionary.Общие, DefaultValue = RadiatorType.Section)]
		public RadiatorType RadiatorType
		{

			get => _radiatorType;

			set
			{

				// OnCategoryChanging is raised before the field changes and OnCategoryChanged
				// after it, bracketing the change of Category, which depends on this type.
				OnCategoryChanging();
				_radiatorType = value;

				// Runs after the new type is stored, so the section branch in the override already
				// sees it.
				UpdateAxisPositions();

				OnCategoryChanged();
			}
		}

		/// <summary>
		/// Мощность, Вт
		/// </summary>
		[PropertyOrder(110)]
		[DataFieldPrimitive(Text = HtDbLocalizationDictionary.Мощность_Вт, Category = PlatformLocalizationDictionary.Общие)]
		public double DbPower { get; set; }

		/// <summary>

		/// Коэффициент учитывающий дополнительную теплоотдачу в помещение

		/// </summary>

		private double _betaCoefficient1 = 1;

		[PropertyOrder(120)]
		[DataFieldPrimitive(Text = HtDbLocalizationDictionary.КоэффициентB1, Description = HtDbLocalizationDictionary.ПоправочныеКоэффициентыУчитывающиеДополнительнуюТеплоотдачуВПомещение, Category = PlatformLocalizationDictionary.Общие, DefaultValue = 1)]
		public double BetaCoefficient1
		{

			get => _betaCoefficient1;

			set
			{

				// Values outside InInterval(1, 2) are ignored and the last accepted value,
				// initially 1, is kept. BetaCoefficient2 follows the same rule.
				if (value.InInterval(1, 2)) _betaCoefficient1 = value;
			}
		}

		/// <summary>

		/// Коэффициент учитывающий дополнительную теплоотдачу в помещение

		/// </summary>

		private double _betaCoefficient2 = 1;

		[PropertyOrder(130)]
		[DataFieldPrimitive(Text = HtDbLocalizationDictionary.КоэффициентB2, Description = HtDbLocalizationDictionary.ПоправочныеКоэффициентыУчитывающиеДополнительнуюТеплоотдачуВПомещение, Category = PlatformLocalizationDictionary.Общие, DefaultValue = 1)]

		public double BetaCoefficient2
		{

			get => _betaCoefficient2;

			set
			{

				if (value.InInterval(1, 2)) _betaCoefficient2 = value;
			}
		}

		/// <summary>

		/// Коэффициент местного сопротивления на входе (выходе) теплоносителя в прибор

		/// </summary>

		private double _localResistanceCoefficient;

		[PropertyOrder(140)]
		[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Ксм, Category = PlatformLocalizationDictionary.Общие)]
		public double LocalResistanceCoefficient
		{

			get => _localResistanceCoefficient;

			// Negative values are ignored; zero, the initial value, is accepted.
			set { if (value >= 0) _localResistanceCoefficient = value; }
		}

		public double NominalHeatFlowDensity
		{

			get

			{

				// Divides power in watts by area in square metres and rounds to a whole number, so
				// 1300 W over 1.3 gives 1000. If HeatArea is negative or zero, the raw power is
				// returned instead of dividing.
				return !HeatArea.NegativeOrZero() ? Math.Round(DbPower / HeatArea) : DbPower;
			}
		}

		private double _n = 0.3;

		[PropertyOrder(160)]
		[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.NН0041P, Category = PlatformLocalizationDictionary.Общие)]
		public double N
		{

			get => _n;

			// Accepted only inside InInterval(0, 2); otherwise the default 0.3 or the last valid
			// value remains.
			set { if (value.InInterval(0, 2)) _n = value; }
		}

		private double _p = 0.01;

		[PropertyOrder(170)]
		[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.NРр, Category = PlatformLocalizationDictionary.Общие)]
		public double P
		{

			get => _p;

			// Accepted only inside InInterval(0, 1); the default is 0.01.
			set { if (value.InInterval(0, 1)) _p = value; }
		}

		/// <summary>
		/// Объем внутреннего пространства 
		/// </summary>
		private double _volume;

		[PropertyOrder(180)]
		[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ОбъемВнутреннегоПространства_Л, Category = PlatformLocalizationDictionary.Общие)]
		public double Volume
		{

			get => _volume;

			// Negative input is ignored. Accepted values are rounded to three decimals, so 1.23456
			// is stored as 1.235.
			set { if (value >= 0.0) _volume = Math.Round(value, 3); }
		}

		/// <summary>

		/// Левая ось, отсчет от левого края

		/// </summary>

		[PropertyOrder(308)]
		[DataFieldPrimitive(Text = HtDbLocalizationDictionary.ЛеваяОсь_отЛевогоКраяРадиатора__Мм, Category = HtDbLocalizationDictionary.НижниеОси)]
		[DynamicPropertyFilter(typeof(RadiatorTypeIsNotSection))]
		public double LeftAxisPosition { get; set; }

		/// <summary>

		/// Правая ось, отсчет от левого края

		/// </summary>

		[PropertyOrder(309)]
		[DataFieldPrimitive(Text = HtDbLocalizationDictionary.ПраваяОсь_отЛевогоКраяРадиатора__Мм, Category = HtDbLocalizationDictionary.НижниеОси)]
		[DynamicPropertyFilter(typeof(RadiatorTypeIsNotSection))]
		public double RightAxisPosition { get; set; }
		#endregion Public Properties

		protected override void UpdateAxisPositions()

		{

			// The base first recomputes the side axes, which it does only under the wheelbase
			// strategy.
			base.UpdateAxisPositions();

			// For non-section types the bottom axes are entered by the user and left untouched;
			// the grid shows them only in that case.
			if (RadiatorType != RadiatorType.Section) return;

			// For sections both axes are derived from Length. With Length 80 the left axis is 40
			// and the right is 120, that is, half a length and one and a half lengths from the
			// left edge.
			LeftAxisPosition = Length / 2;

			RightAxisPosition = Length * 1.5;
		}

		/// <summary>
		/// Surface area of the bounding box, 2(HL + HD + LD), divided by 1,000,000 to turn square
		/// millimetres into square metres. For example, Height 500, Length 1000 and Depth 100 give
		/// 2 × 650000 / 1000000 = 1.3.
		/// </summary>
		public double HeatArea => 2 * (Height * Length + Height * Depth + Length * Depth) / 1000000;

		public override string Category
		{

			get
			{

				// Any type value outside the three handled cases throws
				// ArgumentOutOfRangeException.
				var root = RadiatorType switch
				{
					RadiatorType.Section => HtDbLocalizationDictionary.СекцииРадиаторов.GetLocalizedString(),
					RadiatorType.Radiator => HtDbLocalizationDictionary.Радиаторы.GetLocalizedString(),
					RadiatorType.Convector => HtDbLocalizationDictionary.Конвекторы.GetLocalizedString(),
					_ => throw new ArgumentOutOfRangeException()
				};

				var innerCategory = base.Category;

				// The base category is appended after a literal backslash, as root\inner. When it
				// is null or empty, only the root is returned.
				return !string.IsNullOrEmpty(innerCategory) ? $@"{root}\{innerCategory}" : root;
			}
		}

		#region Конструкторы, деструкторы

		public override void SetEmptyObject(IDbObject emptyObject)

		{

			// Stored in a static shared by all radiators and kept separate from the boiler's; each
			// call replaces it.
			EmptyObjRef = emptyObject;
		}

		/// <summary>

		/// ТИп подключения радиатора

		/// </summary>

		[PropertyOrder(295)]
		[DataFieldPrimitive(Text = HtDbLocalizationDictionary.ТипПодключения, Category = PlatformLocalizationDictionary.Общие, DefaultValue = RadiatorConnectionType.Arbitrary)]
		[DynamicPropertyFilter(typeof(RadiatorTypeIsNotSection))]
		public RadiatorConnectionType RadiatorConnectionType { get; set; }

		#endregion Конструкторы, деструкторы
	}

}
