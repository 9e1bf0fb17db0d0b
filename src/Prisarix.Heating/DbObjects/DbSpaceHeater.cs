
/*
 * A base space heater device that holds overall dimensions and the side connection axes, and
 * recomputes those axes whenever a value they depend on changes. Under the wheelbase strategy, the
 * lower and upper axes are centred on the height around the wheelbase; under any other strategy
 * they are entered by the user. Length, Height, the strategy and Wheelbase each store the new
 * value and then call the virtual UpdateAxisPositions, which DbRadiator extends with its own axes.
 * The device also always reports one specification line with no children.
 */
using Prisarix.CAE.Db.DbDevice;

using Prisarix.CAE.Db.Eldeza.Attributes;

using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Dimensions;

using Prisarix.CAE.Model.BoM;

using Prisarix.CAE.Model.BoM.Spec;

using Prisarix.CAE.Model.Markers;

using Prisarix.Data;

using Prisarix.Graphic.Interfaces;

using Prisarix.Heating.DB.DbObjects;

using static Prisarix.Heating.DB.DbObjects.PropertyVisible.PropertyVisible;

using Prisarix.Heating.DB.Localization;

using Prisarix.Kit.Reflection;

using Prisarix.Platform.Localization;

using Prisarix.Reflection;

using System.Collections.Generic;

namespace Prisarix.Heating.DbObjects

{

	public class DbSpaceHeater : DbAcadDevice, IDbSpecificationObject, IDbSpaceHeater

	{

		#region Конструкторы, деструкторы

		/// <summary>
		/// Does nothing here; DbRadiator overrides it to keep its placeholder.
		/// </summary>
		public override void SetEmptyObject(IDbObject emptyObject)

		{

		}

		#endregion Конструкторы, деструкторы

		#region Private

		private double _length;

		private double _height;

		private ChokePositionStrategy _horizontalChokePositionStrategy;

		private double _wheelbase;

		private double _wheelbaseDepth; 

		#endregion Private

		#region Public

		/// <summary>

		/// Длина

		/// </summary>

		[PropertyOrder(301)]
		[DataFieldPrimitive(Text = HtDbLocalizationDictionary.Длина_Ширина__Мм, Category = PlatformLocalizationDictionary.Габариты)]
		[EldezaProperty(typeof(EldezaDimensionsWidthPropertySetter))]
		public double Length
		{

			get => _length;

			set
			{

				_length = value;

				UpdateAxisPositions();
			}
		}

		/// <summary>

		/// Ширина

		/// </summary>

		public override double Width
		{

			// Width is an alias of Length, so setting it goes through the Length setter and also
			// updates the axes.
			get => Length;

			set => Length = value;
		}

		/// <summary>

		/// Глубина

		/// </summary>

		[PropertyOrder(302)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Длина, Category = PlatformLocalizationDictionary.Габариты)]
		[EldezaProperty(typeof(EldezaDimensionsLengthOrDepthPropertySetter))]
		public override double Depth { get; set; }


		/// <summary>

		/// Высота

		/// </summary>

		[PropertyOrder(303)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Высота, Category = PlatformLocalizationDictionary.Габариты)]
		[EldezaProperty(typeof(EldezaDimensionsHeightPropertySetter))]
		public override double Height
		{

			get => _height;

			set
			{

				_height = value;

				UpdateAxisPositions();
			}
		}

		[PropertyOrder(304)]
		[DataFieldPrimitive(Text = HtDbLocalizationDictionary.ЗаданиеОсей, Category = HtDbLocalizationDictionary.БоковыеОси, DefaultValue = ChokePositionStrategy.Wheelbase)]
		public ChokePositionStrategy HorizontalChokePositionStrategy
		{

			get => _horizontalChokePositionStrategy;

			set
			{

				_horizontalChokePositionStrategy = value;

				UpdateAxisPositions();
			}
		}

		/// <summary>
		/// An empty override, so a change of the graphic reference triggers no work in this class.
		/// </summary>
		protected override void OnDbGraphicRefChanged()
		{
		}

		protected virtual void UpdateAxisPositions()

		{

			// Any strategy other than wheelbase leaves the axes as they were entered.
			if (HorizontalChokePositionStrategy != ChokePositionStrategy.Wheelbase) return;

			// Centres the wheelbase on the height. With Height 600 and wheelbase 500, the lower
			// axis is 50 and the upper is 550, both measured from the bottom.
			LowerAxisPosition = (Height - _wheelbase) / 2;

			UpperAxisPosition = Height - LowerAxisPosition;
		}

		/// <summary>

		/// Ось. Положение штуцера. Расстояние между осями

		/// </summary>

		[PropertyOrder(305)]
		[DataFieldPrimitive(Text = HtDbLocalizationDictionary.РасстояниеМеждуОсями_Мм, Category = HtDbLocalizationDictionary.БоковыеОси)]
		[DynamicPropertyFilter(typeof(ChokePositionStrategyIsWheelbase))]
		public double Wheelbase
		{

			get => _wheelbase;

			set
			{

				// Outside database serialization, negative values or values above the current
				// Height are dropped silently. While IsDbSerialization is set, the value is stored
				// without these checks, whatever Height holds at that moment.
				if (!IsDbSerialization && (value < 0 || Height < value)) return;

				_wheelbase = value;

				UpdateAxisPositions();
			}
		}

		/// <summary>

		/// Ось. Положение штуцера. Горизонтальное Расстояние между осями

		/// </summary>

		[PropertyOrder(305)]
		[DataFieldPrimitive(Text = HtDbLocalizationDictionary.РасстояниеМеждуОсямиГоризонатльное_Мм, Category = HtDbLocalizationDictionary.БоковыеОси)]
		[DynamicPropertyFilter(typeof(SideChokePositionSameLevel))]
		public double WheelbaseDepth
		{

			get => _wheelbaseDepth;

			set
			{

				// The same check is made against Depth, but unlike Wheelbase this value does not
				// trigger an axis update.
				if (!IsDbSerialization && (value < 0 || Depth < value)) return;

				_wheelbaseDepth = value;
			}
		}

		/// <summary>

		/// Ось. Положение штуцера. Нижняя ось относительно нижнего края

		/// </summary>

		[PropertyOrder(306)]
		[DataFieldPrimitive(Text = HtDbLocalizationDictionary.НижняяОсь_отНизаРадиатора__Мм, Category = HtDbLocalizationDictionary.БоковыеОси)]
		[DynamicPropertyFilter(typeof(ChokePositionStrategyIsManually))]
		public double LowerAxisPosition { get; set; }

		/// <summary>

		/// Ось. Положение штуцера. Верхняя ось относительно нижнего края

		/// </summary>

		[PropertyOrder(307)]
		[DataFieldPrimitive(Text = HtDbLocalizationDictionary.ВерхняяОсь_отНизаРадиатора__Мм, Category = HtDbLocalizationDictionary.БоковыеОси)]
		[DynamicPropertyFilter(typeof(ChokePositionStrategyIsManually))]
		public double UpperAxisPosition { get; set; }

		public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)

		{

			// The filter argument is not used; a new empty list is returned.
			var result = new List<IDbSpecificationObject>();

			return result;
		}

		[SpecField(Text = PlatformLocalizationDictionary.Количество)]

		public double SpecCount
		{

			// Quantity is fixed at one; assignments are ignored, as with IsSpec below.
			get => 1;
			set { }
		}

		public bool IsSpec
		{

			get => true;
			set { }
		}

		#endregion Public
	}
}
