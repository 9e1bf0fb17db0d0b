/*
 * Describes a loop fire sensor as a catalogue data object. Its attributed properties feed the
 * property grid, specification tables and EldezaProperty setters. For specifications it always
 * reports one unit, no child objects and a category equal to its series. The reserve factor is
 * computed from a static percentage that every instance shares. Width, Height and Depth expose the
 * stored Db dimension fields. The image reference backs the property-grid image, and callers raise
 * the change event explicitly through OnPropertyGridImageChanged.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.Eldeza.Attributes;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Graphic;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.OPS.Db.DbTables.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.OPS.Db.DbTables.DbFireSensors
{
    /// <summary>
    /// Типовое описание шлейфового датчика.
    /// </summary>
    [SpecTable(Text = ObjectLibOpsLocalizationDictionary.FireSensorShortDescription, Category = ObjectLibOpsLocalizationDictionary.OpsFireAlarmSensors)]
    [
        DataType
        (
            Name = "OpsFireSensorBase", Category = ObjectLibOpsLocalizationDictionary.OpsObjects, Text = ObjectLibOpsLocalizationDictionary.FireSensorShortDescription,
            ExceptApplication = new[]
                {
                    ApplicationTypeEnum.ObjectLibEditor, 
                    ApplicationTypeEnum.Cgschem
                }
        )
    ]
    [EldezaProduct(typeof(DbGraphicProviderEldezaProductPublisher<DbOpsFireSensorBase>))]
    public sealed class DbOpsFireSensorBase : CategoryUtilsProviderBase, IDbSpecificationObject, IDbIdProvider, IPropertyGridImageProvider,
        IUrlProvider, IDbGraphicProvider, IObjectWithDimensions
    {
        #region Специфичные для БД характеристики объекта

        #region Общие
        /// <summary>
        /// Идентификатор объекта данных.
        /// </summary>
        public int DbId { get; set; } = -1;

        /// <summary>
        /// Имя объекта данных.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ObjectName,
            Name = "Name", Category = PlatformLocalizationDictionary.Main, Main = true)]
        [EldezaProperty(typeof(CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Product.EldezaProductNameAndPartNamePropertySetter), false)]
        public string DbName { get; set; } = string.Empty;

        /// <summary>
        /// Серия. Синоним наименования конкретного семейства.
        /// </summary>
        private string _dbSeries = string.Empty;

        /// <summary>
        /// Серия. Синоним наименования конкретного семейства.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Series, Name = "Series", Category = PlatformLocalizationDictionary.Main)]
        [EldezaProperty(typeof(CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Product.EldezaProductSeriesPropertySetter), false)]
        public string DbSeries
        {
            get
            {
                return _dbSeries;
            }
            set
            {
                // The series goes through the category-aware setter because Category returns
                // DbSeries. Changing the series therefore moves the object to another place in the
                // tree.
                SetCategoryChangedValue(ref _dbSeries, value);
            }
        }

        /// <summary>
        /// Описание.
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Description, Name = "Description", Category = PlatformLocalizationDictionary.Main, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
        public string DbDescription { get; set; } = string.Empty;

        /// <summary>
        /// Описание для спецификации.
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.SpecDescription, Name = "SpecDescription", Category = PlatformLocalizationDictionary.Main)]
        [EldezaProperty(typeof(CAE.Db.Eldeza.EldezaPropertySetters.Catalog.EldezaSpecificationDescriptionPropertySetter), false)]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// Нормативный документ.
        /// </summary>
        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Document, Name = "DbDocument", Category = PlatformLocalizationDictionary.Main)]
        [EldezaProperty(typeof(CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Product.EldezaProductNormativeDocumentPropertySetter), false)]
        public string DbDocument { get; set; } = string.Empty;

        /// <summary>
        /// Категория классификатора, к которой относится объект.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassificatorCode, Category = PlatformLocalizationDictionary.Classification)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        /// <summary>
        /// Код изделия заказчика/подрядчика. (Все устройства системного уровня,
        /// которые предназначены для установки в оборудование).
        /// </summary>
        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Code, Name = "Code", Category = PlatformLocalizationDictionary.Main)]
        [EldezaProperty(typeof(CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Manufacturer.EldezaManufacturerArticlePropertySetter), true)]
        public string DbCode { get; set; }

        /// <summary>
        /// Код изделия ETM.
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.EtmCode, Category = PlatformLocalizationDictionary.Main, CadPlatform = CadPlatform.EtmCad)]
        public string EtmCode { get; set; }

        /// <summary>
        /// Производитель оборудования.
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Manufacturer, Name = "Manufacturer", Category = PlatformLocalizationDictionary.Main)]
        [EldezaProperty(typeof(CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Manufacturer.EldezaManufacturerPropertySetter), false)]
        public string Manufacturer { get; set; }

        /// <summary>
        /// URL-адрес производителя устройства.
        /// </summary>
        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Url, Name = "Url", Category = PlatformLocalizationDictionary.Main,
            Description = PlatformLocalizationDictionary.FireLanguageStaticUrl, EditorType = typeof(UrlEditor))]
        [EldezaProperty(typeof(CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Manufacturer.EldezaManufacturerWebLinkPropertySetter), false)]
        public string Url { get; set; }

        /// <summary>
        /// Графическое представление устройства.
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldParent
        (
            Text = PlatformLocalizationDictionary.Dbansimvolic, Category = PlatformLocalizationDictionary.Main, HasResetMenuItem = true
        )]
        public DbGraphic DbGraphicRef { get; set; }

        /// <see cref="IDbGraphicProvider.Db3dView"/>
        public IDbGraphic Db3dView => DbGraphicRef;


        // These read-only members serve the dimensions interface. The only way to change them is
        // to set DbWidth, DbHeight or DbDepth.
        public double Width => DbWidth;

        public double Height => DbHeight;

        public double Depth => DbDepth;


        /// <summary>
        /// Изображение объекта.
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(110)]
        [DataFieldParent
        (
            Text = PlatformLocalizationDictionary.Image,
            Category = PlatformLocalizationDictionary.Main, MainImage = true, HasResetMenuItem = true
        )]
        public DbImages DbImageRef { get; set; }
        #endregion

        #region Параметры

        /// <summary>
        /// Наличие функции контроля целостности цепи провода к резервному питанию 24 В.
        /// </summary>
        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.HasKzIsolationDevice, Category = PlatformLocalizationDictionary.Parameters)]
        public bool HasKzIsolationDevice { get; set; }

        #endregion

        #region Масса и габаритные размеры
        /// <summary>
        /// Масса.
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Name = "Mass", Category = PlatformLocalizationDictionary.Weight)]
        [EldezaProperty(typeof(CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Product.EldezaProductMassInKgPropertySetter), false)]
        public string Mass { get; set; }

        /// <summary>
        /// Height. Высота модуля.
        /// </summary>
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Dimensions)]
        public double DbHeight { get; set; }

        /// <summary>
        /// Width. Ширина.
        /// </summary>
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Dimensions)]
        public double DbWidth { get; set; }

        /// <summary>
        /// Depth. Глубина.
        /// </summary>
        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Depth, Category = PlatformLocalizationDictionary.Dimensions)]
        public double DbDepth { get; set; }
        #endregion
        #endregion

        #region WPF
        /// <summary>
        /// Дочерние объекты спецификации.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            // A sensor has no child specification objects. A new empty list is returned on each
            // call, so callers may add to it without affecting later calls.
            return new List<IDbSpecificationObject>();
        }

        #region Расчетные параметры для спецификации - WPF
        /// <summary>
        /// Тip SpecCount. Количество (расчетная величина)
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Count)]
        public double SpecCount
        {
            // Each sensor always counts as exactly one unit in a specification.
            get
            {
                return 1.0;
            }
            // The setter discards its value, so after any assignment a read still returns 1.0.
            set
            {
            }
        }

        /// <summary>
        /// Спец.
        /// </summary>
        public bool IsSpec
        {
            get
            {
                // Always true, so every sensor is treated as a specification item.
                return true;
            }
            // The setter discards its value, so assigning false has no effect.
            set
            {
            }
        }

        /// <summary>
        /// Категория для древовидного представления.
        /// </summary>
        [EldezaProperty(typeof(CAE.Db.Eldeza.EldezaPropertySetters.EldezaCategoryPropertySetter), false)]
        public override string Category
        {
            get
            {
                // The tree category is simply the series. An empty series gives an empty category.
                return DbSeries;
            }
            // Assignments are ignored; the category can only be changed by setting DbSeries.
            set
            {
            }
        }

        /// <summary>
        /// Статическое свойство, в которое записывается выбранное значение запаса.
        /// </summary>
        public static double ZipStatic { get; set; } = 0;

        /// <summary>
        /// Запас.
        /// </summary>
        [SpecField(Text = WireCommonLocalizationDictionary.Zip)]
        public double Zip
        {
            get
            {
                // This turns the shared percentage into a multiplier. For example, ZipStatic 10
                // gives 1.1, and ZipStatic 0 gives 1.0.
                return 1.0 + ZipStatic / 100;
            }
            set
            {
                // The raw value is written to the static property, so the reserve is shared by
                // every sensor instance. The written value acts as a percentage while the read
                // value is a factor. For example, setting Zip to 1.1 makes a later read return
                // 1.011.
                ZipStatic = value;
            }
        }


        #endregion

        #region Множественная установка
        /// <summary>
        /// Устанавливает значение в запись.
        /// </summary>
        private void SetCategoryChangedValue<T>(ref T valRef, T newValue)
        {
            // This forwards to CategoryUtils with this object as the owner. It is private, so only
            // this class's own setters, currently DbSeries, use it.
            CategoryUtils.SetCategoryChangedValue(ref valRef, newValue, this, false);
        }
        #endregion

        #region IPropertyGridImageProvider Members

        /// <summary>
        /// Изображение для выпадающего списка.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage { get => DbImageRef?.Image; }

        /// <see cref="IPropertyGridImageProvider.PropertyGridImageChanged"/>
        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Вызовывает <see cref="PropertyGridImageChanged"/>
        /// </summary>
        public void OnPropertyGridImageChanged(EventArgs e)
        {
            // The event is raised only when there are subscribers, and the null-conditional call
            // skips it when there are none. The sender is always this sensor. Nothing in this
            // class calls the method when DbImageRef changes, so whoever changes the image must
            // call it.
            PropertyGridImageChanged?.Invoke(this, e);
        }
        #endregion
        #endregion


    }
}
