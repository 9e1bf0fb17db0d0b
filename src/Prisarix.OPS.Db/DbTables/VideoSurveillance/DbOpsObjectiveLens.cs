/*
 * Models a camera objective lens as a catalog data object. Most properties are plain storage whose
 * attributes set the grid order, localized captions, categories and the Eldeza setter used for
 * each field, but a few carry logic. The two focal-distance setters keep the minimum no greater
 * than the maximum by moving the other field along with them. DbSeries also serves as the Category
 * override, and the spec-description property returns the first non-empty of three text fields.
 * The class also supplies a property-grid image from DbImageRef and a static empty-object
 * reference set through SetEmptyObject.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.CAE.Db.Eldeza.Attributes;
using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters;
using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog;
using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Product;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.OPS.Db.DbTables.VideoSurveillance
{
    /// <summary>
    ///     Представление объектива видеокамеры.
    /// </summary>
    [DataType(Name = "DbOpsObjectiveLens",
        Text = ObjectLibOpsLocalizationDictionary.ID_VIDEOS_OBJECTIVELENS,
        Category = ObjectLibOpsLocalizationDictionary.ID_CATEGORY_ITEMS,
        ExceptApplication = new[] { ApplicationTypeEnum.PLC, ApplicationTypeEnum.IO })]
    [EldezaProduct(typeof(DbDefaultLinearEldezaProductPublisher<object>))]
    public class DbOpsObjectiveLens : DbObject, IPropertyGridImageProvider, IUrlProvider
    {
        // The focal backing fields start at 0, so the first positive minimum also lifts the
        // maximum to the same value.
        private double _maxFocalDistance;
        private double _minFocalDistance;

        #region Поля, не сериализуемые на сервер

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // The property is static, so every instance shares one reference and each call
            // replaces whatever an earlier call stored.
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        ///     Ссылка на базовый объект-пустышку.
        /// </summary>
        public static IDbObject? EmptyObjRef { get; private set; }

        #endregion

        /// <summary>
        ///     Наименование объектива.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Name = "DbName", Text = PlatformLocalizationDictionary.ID_PROP_NAME,
            Main = true, Category = PlatformLocalizationDictionary.CATEGORY_GENERAL)]
        [EldezaProperty(typeof(EldezaProductNameAndPartNamePropertySetter))]
        public override string DbName { get; set; }

        /// <summary>
        ///     Серия.
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ID_PROP_SERIES, Category = PlatformLocalizationDictionary.CATEGORY_GENERAL)]
        [EldezaProperty(typeof(EldezaProductSeriesPropertySetter))]
        public string DbSeries
        {
            get { return _dbSeries; }
            // Writes through SetCategoryChangedValue instead of assigning the field directly.
            // Category below returns this same value, so the series is also the object's category.
            set { SetCategoryChangedValue(ref _dbSeries, value); }
        }

        // Starts as an empty string rather than null, so both DbSeries and Category read back an
        // empty string on a new object.
        private string _dbSeries = string.Empty;

        /// <summary>
        ///     Комментарии.
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ID_PROP_COMMENTS,
            Category = PlatformLocalizationDictionary.CATEGORY_GENERAL,
            EditorType = typeof(MultilineEditor),
            MaxLength = 4096)]        
        public string? DbComment { get; set; }

        /// <summary>
        ///     Описание позиции.
        /// </summary>
        [PropertyOrder(104)]
        [DataFieldPrimitive(Name = "Description",
            Text = PlatformLocalizationDictionary.ID_PROP_DESCRIPTION,
            Category = PlatformLocalizationDictionary.CATEGORY_GENERAL,
            MaxLength = 4096)]
        [EldezaProperty(typeof(EldezaSpecificationDescriptionPropertySetter))]
        public string? DbSpecDescription { get; set; }

        /// <summary>
        ///     Описание позиции спецификации.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.ID_PROP_SPECIFICATIONDESCRIPTION,
            Category = PlatformLocalizationDictionary.CATEGORY_GENERAL)]
        public string DbSpecDescriptionOrDbDescriptionOrDbName
        {
            get
            {
                // Fallback chain: a non-empty spec description wins, otherwise the comment,
                // otherwise the name, with null and empty treated alike. Example: spec description
                // empty, comment "12 mm lens" and name "L1" give "12 mm lens".
                if (!string.IsNullOrEmpty(DbSpecDescription))
                {
                    return DbSpecDescription;
                }

                // The second fallback reads DbComment, not a separate description field. DbName is
                // returned even when it is itself empty.
                return !string.IsNullOrEmpty(DbComment) ? DbComment : DbName;
            }
        }

        /// <summary>
        ///     Код ETM.
        /// </summary>
        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ID_PROP_ETM, Category = PlatformLocalizationDictionary.CATEGORY_GENERAL,
            CadPlatform = CadPlatform.CAE)]
        public string? EtmCode { get; set; }

        /// <summary>
        ///     Изображение.
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(110)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.ID_OBJ_IMAGE,
            Category = PlatformLocalizationDictionary.CATEGORY_GENERAL,
            MainImage = true,
            HasResetMenuItem = true)]
        public virtual DbImages? DbImageRef { get; set; }
        // Explicit interface member for the property grid; it yields null when no image record is
        // attached.
        Kit.ImageContainer.IImageSource? IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        /// <inheritdoc />
        public event EventHandler? PropertyGridImageChanged;

        /// <summary>
        ///     Вызывает событие <see cref="PropertyGridImageChanged" />.
        /// </summary>
        /// <param name="e">Аргументы события.</param>
        public void OnPropertyGridImageChanged(EventArgs e)
        {
            // Only code inside the class can raise the event, and this method is how it is raised.
            // With no subscribers the null-conditional call does nothing.
            PropertyGridImageChanged?.Invoke(this, e);
        }

        /// <summary>
        ///     Производитель.
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ID_PROP_MANUFACTURER,
            Category = PlatformLocalizationDictionary.CATEGORY_GENERAL)]
        public string Manufacturer { get; set; }

        /// <summary>
        ///     Ссылка на страницу производителя.
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ID_PROP_WEBLINK,
            Name = "Url",
            Category = PlatformLocalizationDictionary.CATEGORY_GENERAL,
            Description = PlatformLocalizationDictionary.ID_PROP_WEBLINK_DESCRIPTION,
            EditorType = typeof(UrlEditor))]
        [EldezaProperty(typeof(EldezaManufacturerWebLinkPropertySetter))]
        public string Url { get; set; }

        /// <summary>
        ///     Минимальное фокусное расстояние.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Name = "MinFocalDistance", Text = ObjectLibOpsLocalizationDictionary.NID_MIN_FOCAL_DISTANCE,
            Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS)]
        public double MinFocalDistance
        {
            get
            {
                return _minFocalDistance;
            }

            set
            {
                // Zero and negative minimums are dropped silently, leaving both fields unchanged,
                // and no exception reaches the caller.
                if (value <= 0)
                {
                    return;
                }

                // Raising the minimum above the maximum pushes the maximum up with it. Example:
                // with min 2 and max 4, setting min to 6 gives min 6 and max 6.
                if (value > _maxFocalDistance)
                {
                    _maxFocalDistance = value;
                }

                _minFocalDistance = value;
            }
        }

        /// <summary>
        ///     Максимальное фокусное расстояние
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Name = "FocalDistance", Text = ObjectLibOpsLocalizationDictionary.NID_MAX_FOCAL_DISTANIE,
            Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS)]
        public double MaxFocalDistance
        {
            get
            {
                return _maxFocalDistance;
            }

            set
            {
                // This setter rejects only negative values, so 0 is accepted as a maximum, while
                // the minimum setter rejects 0.
                if (value < 0)
                {
                    return;
                }

                // Lowering the maximum below the minimum pulls the minimum down. Example: with min
                // 2 and max 4, setting max to 1 gives min 1 and max 1. Setting max to 0 gives min
                // 0 and max 0, a state the minimum setter alone cannot produce.
                if (value < _minFocalDistance)
                {
                    _minFocalDistance = value;
                }

                // Because each setter adjusts the other field, a positive pair with min not above
                // max is stored as given in either assignment order. A pair with min above max is
                // not: the later write wins and drags the other field to match it.
                _maxFocalDistance = value;
            }
        }

        /// <summary>
        ///     Масса.
        /// </summary>
        [PropertyOrder(205)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ID_PROP_MASS,
            Category = PlatformLocalizationDictionary.CATEGORY_OTHERPROPERTIES)]
        [EldezaProperty(typeof(EldezaProductMassInKgPropertySetter))]
        public string Mass { get; set; }

        /// <summary>
        ///     Классификатор.
        /// </summary>
        [PropertyAttribute(Text = PlatformLocalizationDictionary.ID_PROP_OKP,
            Category = PlatformLocalizationDictionary.CATEGORY_GENERAL,
            HasResetMenuItem = true)]
        [PropPageButton(Text = PlatformLocalizationDictionary.ID_PROP_OKP,
            HandlerType = typeof(DbIdEditorButtonHandler),
            Icon = Images.URL)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>),typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverter))]
        public int DbId { get; set; }

        /// <summary>
        ///     Код классификатора.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ID_PROP_CLASSIFICATORCODE3,
            Category = PlatformLocalizationDictionary.CATEGORY_CLASSIFICATION)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        /// <summary>
        ///     Нормативный документ.
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ID_PROP_STANDART,
            Category = PlatformLocalizationDictionary.CATEGORY_GENERAL)]
        [EldezaProperty(typeof(EldezaProductNormativeDocumentPropertySetter))]
        public string Standart { get; set; } = string.Empty;

        /// <summary>
        ///     Код.
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Name = "Code", Text = PlatformLocalizationDictionary.ID_PROP_CODE,
            Category = PlatformLocalizationDictionary.CATEGORY_GENERAL)]
        [EldezaProperty(typeof(EldezaManufacturerArticlePropertySetter), true)]
        public string DbCode { get; set; } = string.Empty;

        ///<summary>
        /// Конструктор.
        ///</summary>
        public DbOpsObjectiveLens()
        {
            // Sets the text fields that have no initializer at their declaration, so DbComment and
            // DbSpecDescription start empty and the spec-description fallback reaches DbName on a
            // new object. DbName, Url and EtmCode are not set here.
            DbComment = string.Empty;
            DbSpecDescription = string.Empty;
            Manufacturer = string.Empty;
            Mass = string.Empty;
        }

        /// <inheritdoc />
        [EldezaProperty(typeof(EldezaCategoryPropertySetter))]
        public override string Category => DbSeries;

        /// <inheritdoc />
        public override string ToString()
        {
            // Shows the lens by its name alone; the series, manufacturer and code do not appear.
            return DbName;
        }

    }
}
