/*
 * Abstract base for OPS device records, built on DbContactTrainProvider. It carries the common
 * catalogue fields (name, series, descriptions, codes, manufacturer, link, 3D view, image, mass
 * and dimensions), a classifier code and a list of drawing files. DataField attributes describe
 * how each property is stored and shown, and EldezaProperty attributes attach a property-setter
 * type to the catalogue fields. Several members only adapt stored fields to the implemented
 * interfaces. Setting DbName also sets the item's Text, and DbSeries feeds Category through
 * DbCategory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Db.Eldeza.Attributes;
using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters;
using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog;
using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Product;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using PlatformLocalizationDictionary =Prisarix.Platform.Localization.PlatformLocalizationDictionary;
using MultilineEditor = Prisarix.Wpf.PropertyGrid.Editors.MultilineEditor;

namespace Prisarix.OPS.Db.DbTables.BaseItems
{
	[ItemSerializable]
	[EldezaProduct(typeof(DbGraphicProviderEldezaProductPublisher<>))]
	public abstract class DbOpsDevice : DbContactTrainProvider,
		IPropertyGridImageProvider, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions, IDbOpsDevice, IDbDwgSchemaListObject
	{
		/// <summary>
		/// Both backing fields start as empty strings, not null, so DbName and DbSeries read as
		/// empty until they are assigned.
		/// </summary>
		private string _dbName = string.Empty;
		private string _dbSeries = string.Empty;

		#region Общие поля для всех элементов системы

		[PropertyOrder(100)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.DbName,
			Name = "Name",
			Category = PlatformLocalizationDictionary.DbCommon,
			Main = true)]
		[EldezaProperty(typeof(EldezaProductNameAndPartNamePropertySetter), false)]
		public override string DbName
		{
			get => _dbName;
			set
			{
				// The field and the display text are updated together on every set. The cast
				// selects Item's Text member, which keeps the item's text equal to DbName.
				_dbName = value;
				((Item)this).Text = value;
			}
		}

		[PropertyOrder(101)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.DbPartSeries,
			Name = "Series",
			Category = PlatformLocalizationDictionary.DbCommon)]
		[EldezaProperty(typeof(EldezaProductSeriesPropertySetter), false)]
		public string DbSeries
		{
			get => _dbSeries;
			// DbSeries is what DbCategory returns by default, and Category returns DbCategory. For
			// that reason this setter goes through SetCategoryChangedValue instead of a plain
			// field store.
			set => SetCategoryChangedValue(ref _dbSeries, value);
		}

		[PropertyOrder(102)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.DbPartDescription,
			Name = "Description",
			Category = PlatformLocalizationDictionary.DbCommon,
			EditorType = typeof(MultilineEditor),
			MaxLength = 4096)]
		public string DbDescription { get; set; }

		[PropertyOrder(103)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.DbPartSpecDescription,
			Name = "SpecDescription",
			Category = PlatformLocalizationDictionary.DbCommon)]
		[EldezaProperty(typeof(EldezaSpecificationDescriptionPropertySetter), false)]
		public string DbSpecDescription { get; set; }

		/// <summary>
		/// Uses DbName when DbSpecDescription is null or empty. For example, a spec description of
		/// "" and a name of "X" give "X".
		/// </summary>
		[SpecField(Text = PlatformLocalizationDictionary.DbSpecDescriptionOrDbName, Category = PlatformLocalizationDictionary.DbCommon)]
		public string DbSpecDescriptionOrDbName => !string.IsNullOrEmpty(DbSpecDescription)
			? DbSpecDescription
			: DbName;

		/// <summary>
		/// Falls back in three steps: spec description, then description, then name. A step is
		/// skipped only when its value is null or empty. For example, ("", "D", "N") gives "D".
		/// </summary>
		[SpecField(Text = PlatformLocalizationDictionary.DbSpecDescriptionOrDbDescriptionOrDbName, Category = PlatformLocalizationDictionary.DbCommon)]
		public string DbSpecDescriptionOrDbDescriptionOrDbName => !string.IsNullOrEmpty(DbSpecDescription)
			? DbSpecDescription
			: (!string.IsNullOrEmpty(DbDescription)
				? DbDescription
				: DbName);

		[PropertyOrder(104)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.DbRegulatoryDocument,
			Name = nameof(DbDocument),
			Category = PlatformLocalizationDictionary.DbCommon)]
		[EldezaProperty(typeof(EldezaProductNormativeDocumentPropertySetter), false)]
		public string DbDocument { get; set; }

		[PropertyOrder(105)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.DbPartManufacturerCode,
			Name = "Code",
			Category = PlatformLocalizationDictionary.DbCommon)]
		[EldezaProperty(typeof(EldezaManufacturerArticlePropertySetter), true)]
		public string DbCode { get; set; }

		/// <summary>
		/// Through CadPlatform, this field is tied to the AutoCad platform.
		/// </summary>
		[PropertyOrder(107)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.DbDesignCode,
			Category = PlatformLocalizationDictionary.DbCommon,
			CadPlatform = CadPlatform.AutoCad)]
		public string EtmCode { get; set; }

		[PropertyOrder(108)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.DbPartManufacturer,
			Name = nameof(Manufacturer),
			Category = PlatformLocalizationDictionary.DbCommon)]
		[EldezaProperty(typeof(EldezaManufacturerPropertySetter), true)]
		public string Manufacturer { get; set; }

		[PropertyOrder(109)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.DbUrl,
			Name = nameof(Url),
			Category = PlatformLocalizationDictionary.DbCommon,
			Description = PlatformLocalizationDictionary.DbUrlDescription,
			EditorType = typeof(UrlEditor))]
		[EldezaProperty(typeof(EldezaManufacturerWebLinkPropertySetter), false)]
		public string Url { get; set; }

		[PropertyOrder(110)]
		[DataFieldParent(
			Text = PlatformLocalizationDictionary.Db3dView,
			Category = PlatformLocalizationDictionary.DbCommon,
			HasResetMenuItem = true)]
		public DbGraphic DbGraphicRef { get; set; }

		/// <summary>
		/// These read-only members serve the graphic and dimension interfaces. Db3dView returns
		/// DbGraphicRef, and Width, Height and Depth return DbWidth, DbHeight and DbDepth, so they
		/// always mirror the stored values.
		/// </summary>
		public IDbGraphic Db3dView => DbGraphicRef;

		public double Width => DbWidth;

		public double Height => DbHeight;

		public double Depth => DbDepth;

		/// <summary>
		/// DataOldImageFieldName names "DbImage" as a field name linked to this property. It is
		/// virtual, so derived devices may redefine it.
		/// </summary>
		[PropertyOrder(110)]
		[DataOldImageFieldName("DbImage")]
		[DataFieldParent(
			Text = PlatformLocalizationDictionary.DbImage,
			Category = PlatformLocalizationDictionary.DbCommon,
			HasResetMenuItem = true)]
		public virtual DbImages DbImageRef { get; set; }

		[PropertyOrder(304)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.Weight,
			Name = nameof(Mass),
			Category = PlatformLocalizationDictionary.Physical)]
		[EldezaProperty(typeof(EldezaProductMassInKgPropertySetter), false)]
		public string Mass { get; set; }

		[PropertyOrder(400)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.Height,
			Category = PlatformLocalizationDictionary.DbDimension)]
		public double DbHeight { get; set; }

		[PropertyOrder(401)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.Width,
			Category = PlatformLocalizationDictionary.DbDimension)]
		public double DbWidth { get; set; }

		[PropertyOrder(402)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.Depth,
			Category = PlatformLocalizationDictionary.DbDimension)]
		public double DbDepth { get; set; }

		/// <summary>
		/// Category has no setter of its own. It returns DbCategory, which a derived type may
		/// override to use something other than DbSeries.
		/// </summary>
		[EldezaProperty(typeof(EldezaCategoryPropertySetter), false)]
		public override string Category => DbCategory;

		public virtual string DbCategory => DbSeries;

		/// <summary>
		/// Explicit interface member. It yields null when DbImageRef is null, because the ?.
		/// operator stops there.
		/// </summary>
		IImageSource? IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

		public event EventHandler? PropertyGridImageChanged;

		/// <summary>
		/// Raises PropertyGridImageChanged with this device as the sender. If nothing is
		/// subscribed, nothing happens.
		/// </summary>
		public void OnPropertyGridImageChanged(EventArgs e)
		{
			PropertyGridImageChanged?.Invoke(this, e);
		}

		/// <summary>
		/// Stored under the field name "SystemType" but hidden with Visible = false. The attribute
		/// default and the initializer both set it to OpsSystemType.NO.
		/// </summary>
		[PropertyOrder(100)]
		[DataFieldPrimitive(
			Name = "SystemType",
			Text = PlatformLocalizationDictionary.SystemType,
			Description = ObjectLibOpsLocalizationDictionary.SystemType,
			DefaultValue = OpsSystemType.NO,
			Visible = false)]
		public OpsSystemType SystemTypeOld { get; set; } = OpsSystemType.NO;

		#endregion Общие поля для всех элементов системы

		/// <summary>
		/// Starts as an empty string, so a new device never reports null here.
		/// </summary>
		[PropertyOrder(500)]
		[DataFieldPrimitive(
			Text = PlatformLocalizationDictionary.DbClassificClassifierCode,
			Category = PlatformLocalizationDictionary.DbCommonCat)]
		public string DbClassificatorCode { get; set; } = string.Empty;

		/// <summary>
		/// The list starts empty rather than null. DwgFilesImportStrategy handles its Excel import,
		/// and DbDwgFilesProvider serves as its type converter.
		/// </summary>
		[PropertyOrder(180)]
		[CustomExcelImportStrategy(typeof(DwgFilesImportStrategy))]
		[DataFieldList(
			Text = ObjectLibOpsLocalizationDictionary.TextSchemes,
			Category = ObjectLibOpsLocalizationDictionary.CategoryDwgDb,
			TypeConverter = typeof(DbDwgFilesProvider))]
		public virtual List<DbDwgFiles> DbDwgSchemaList { get; set; } = new();
	}
}
