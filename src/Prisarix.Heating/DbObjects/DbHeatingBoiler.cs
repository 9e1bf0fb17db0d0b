/*
 * A sealed boiler device record that always counts as one specification line with no child
 * entries. It carries its own tube spacing plus overall dimensions for the property grid and the
 * Eldeza dimension setters. A static reference keeps the placeholder object passed to
 * SetEmptyObject.
 */
using Prisarix.CAE.Db.DbDevice;

using Prisarix.CAE.Model.BoM;

using Prisarix.CAE.Model.BoM.Spec;

using Prisarix.CAE.Model.Markers;

using Prisarix.Data;

using Prisarix.CAE.Db.Eldeza.Attributes;

using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Dimensions;

using Prisarix.PipingDB;

using Prisarix.PipingDB.Localization;

using Prisarix.Platform.Localization;

using Prisarix.Reflection;

using System.Collections.Generic;

namespace Prisarix.Heating.DbObjects

{

	[DataType(Name = "HeatingBoiler", Text = DB.Localization.HtDbLocalizationDictionary.Котлы, Category = PipingDBLocalizationDictionary.Отопление)]

	public sealed class DbHeatingBoiler : DbAcadDevice, IDbSpecificationObject

	{

		#region Статические свойства

		/// <summary>

		/// Ссылка на заглушку

		/// </summary>

		public static IDbObject EmptyObjRef { get; private set; }
		#endregion Статические свойства

		#region Конструкторы, деструкторы

		public override void SetEmptyObject(IDbObject emptyObject)

		{

			// EmptyObjRef is static, so every boiler shares it and each call replaces the previous
			// reference.
			EmptyObjRef = emptyObject;
		}

		#endregion Конструкторы, деструкторы

		public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)

		{

			// The filter argument is not read; every call returns a new, empty list.
			var result = new List<IDbSpecificationObject>();

			return result;
		}

		[SpecField(Text = PlatformLocalizationDictionary.Количество)]

		public double SpecCount
		{

			// Quantity is fixed at one per boiler, and the setter discards any value.
			get => 1d;
			set { }
		}

		public bool IsSpec
		{

			// Always part of the specification; assignments are ignored.
			get => true;
			set { }
		}

		/// <summary>
		/// Starts at 200 and is changed only through the setter, which keeps it at 10 or more.
		/// </summary>
		private double _distanceBetweenTubes = 200;

		[PropertyOrder(90)]
		[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.РасстояниеМеждуТрубами_Мм, Category = PlatformLocalizationDictionary.Габариты)]
		public double DistanceBetweenTubes
		{

			// Floors the reported value at 10 even if the field held less.
			get => _distanceBetweenTubes < 10 ? 10 : _distanceBetweenTubes;
			set
			{

				// Values below 10 are dropped and the previous value stays. For example, setting 5
				// leaves 200 in place, while setting 10 stores 10.
				if (value < 10) return;

				_distanceBetweenTubes = value;
			}
		}

		/// <summary>
		/// Depth is labelled as the length dimension and is mapped to the length-or-depth Eldeza
		/// setter.
		/// </summary>
		[PropertyOrder(100)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Длина, Category = PlatformLocalizationDictionary.Габариты)]
		[EldezaProperty(typeof(EldezaDimensionsLengthOrDepthPropertySetter))]
		public override double Depth { get; set; }


		[PropertyOrder(101)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ширина, Category = PlatformLocalizationDictionary.Габариты)]
		[EldezaProperty(typeof(EldezaDimensionsWidthPropertySetter))]
		public override double Width { get; set; }


		[PropertyOrder(102)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Высота, Category = PlatformLocalizationDictionary.Габариты)]
		[EldezaProperty(typeof(EldezaDimensionsHeightPropertySetter))]
		public override double Height { get; set; }

		/// <summary>
		/// Falls back to an empty string when DbName is null, so ToString never returns null.
		/// </summary>
		public override string ToString() => DbName ?? "";

	}

}
