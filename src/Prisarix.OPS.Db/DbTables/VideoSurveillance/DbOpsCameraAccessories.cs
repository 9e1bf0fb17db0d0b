/*
 * Describes a camera accessory as a stored data type built on DbAcadDevice. It adds an
 * accessory-type field and overrides the three dimension properties, giving each its own grid
 * order, localized caption, category and Eldeza property setter. The DataType attribute keeps the
 * type out of the PLC and IO applications. Apart from plain property storage, its only behaviour
 * is SetEmptyObject, which records an empty template object in a static property shared by every
 * instance.
 */
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Db.Eldeza.Attributes;
using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Dimensions;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.OPS.Db.DbTables.VideoSurveillance
{
    /// <summary>
    /// Аксессуар для видеокамер.
    /// </summary>
    [DataType(Name = "DbOpsCameraAccessories",
        ExceptApplication = new[] { ApplicationTypeEnum.PLC, ApplicationTypeEnum.IO },       
        Text = ObjectLibOpsLocalizationDictionary.ID_OBJ_CAMERA_ACCESSORIES,
        Category = ObjectLibOpsLocalizationDictionary.ID_CATEGORY_ITEMS)]
    public class DbOpsCameraAccessories : DbAcadDevice
    {
        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // EmptyObjRef is static, so this assignment is seen by every instance and by anything
            // that reads it through the type. A later call on any instance replaces the earlier
            // reference, and nothing here clears it.
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Ссылка на базовый объект-пустышку.
        /// </summary>
        public static IDbObject? EmptyObjRef { get; private set; }

        /// <summary>
        /// Тип аксессуара.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Name = "AccessoriesType",
            Text = WireCommonLocalizationDictionary.NID_COMPOSITION_TYPE,
            Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS)]
        public CameraAccessoriesType AccessoriesType { get; set; }

        /// <summary>
        /// Габарит по глубине.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ID_PROP_DEPTH, Category = PlatformLocalizationDictionary.CATEGORY_DIMENSIONS)]
        [EldezaProperty(typeof(EldezaDimensionsLengthOrDepthPropertySetter))]
        public override double Depth { get; set; }

        /// <summary>
        /// Габарит по ширине.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ID_PROP_WIDTH, Category = PlatformLocalizationDictionary.CATEGORY_DIMENSIONS)]
        [EldezaProperty(typeof(EldezaDimensionsWidthPropertySetter))]
        public override double Width { get; set; }

        /// <summary>
        /// Габарит по высоте.
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ID_PROP_HEIGHT, Category = PlatformLocalizationDictionary.CATEGORY_DIMENSIONS)]
        [EldezaProperty(typeof(EldezaDimensionsHeightPropertySetter))]
        public override double Height { get; set; }

    }
}
