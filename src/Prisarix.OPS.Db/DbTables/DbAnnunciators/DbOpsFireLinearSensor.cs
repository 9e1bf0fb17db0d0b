/*
 * Models a linear fire sensor as a database object: a sensor type, a free-text name for the Other
 * type, a sender-to-receiver distance and two 220 V range voltages, plus the HasBase flag
 * inherited from DbOpsFireSensor. FireSensorType and DbOtherName are set through
 * SetCategoryChangedValue, and they are exactly what DbCategory reads to build the display path
 * '<type label>\<base category>'. A static EmptyObjRef, filled by SetEmptyObject, holds one empty
 * object for the whole class, and a companion class passes this type to ShowTreeControlFilter.
 */
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS;
using Prisarix.OPS.Db.DbTables;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using static Prisarix.OPS.Db.DbTables.DbAnnunciators.PropertyVisible.PropertyVisible;
using static Prisarix.OPS.Db.DbTables.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Prisarix.OPS.Db.DbTables.DbAnnunciators;

[ItemSerializable()]
[DbConverter(typeof(DbOpsAnnunciatorConverter))]
[DataType(Text = ObjectLibOpsLocalizationDictionary.DBFIRELINEARSENSOR, Name = "OpsLinearSensor", Category = ObjectLibOpsLocalizationDictionary.DBOBEKT,
ExceptApplication = [ApplicationTypeEnum.ObjectLibrary, ApplicationTypeEnum.Studio])]
public sealed class DbOpsFireLinearSensor : DbOpsFireSensor, IDbOpsFireLinearSensor
{
    /// <summary>
    /// Starts as Smoke, matching the DefaultValue declared on FireSensorType.
    /// </summary>
    private OpsFireLinearSensorTypeEnum _fireSensorType = OpsFireLinearSensorTypeEnum.Smoke;
    /// <summary>
    /// Starts empty, not null; DbCategory shows the 'name not defined' label for either.
    /// </summary>
    private string _dbOtherName = string.Empty;

   
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        // EmptyObjRef is static, so the most recent call sets the empty object for every instance
        // of this class; the point sensor and guard annunciator keep their own separate statics.
        EmptyObjRef = emptyObject;
    }
    public static IDbObject EmptyObjRef { get; private set; }

    /// <summary>
    /// Тип оптико электронного датчика
    /// </summary>
    [PropertyOrder(201)]
    [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.FIRESENSEORTYPE,
        Category = PlatformLocalizationDictionary.GENERAL_CATEGORY, DefaultValue = OpsFireLinearSensorTypeEnum.Smoke)]
    public OpsFireLinearSensorTypeEnum FireSensorType
    {
        get => _fireSensorType;
        // Goes through SetCategoryChangedValue rather than a plain assignment because DbCategory
        // is derived from this value.
        set => SetCategoryChangedValue(ref _fireSensorType, value);
    }

    /// <summary>
    /// Имя
    /// </summary>
    [DynamicPropertyFilter(typeof(FireSensorTypeIsOther))]
    [PropertyOrder(202)]
    [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.FIRESENSEORTYPE,
        Category = PlatformLocalizationDictionary.GENERAL_CATEGORY)]
    public string DbOtherName
    {
        get => _dbOtherName;
        // Uses the same helper as FireSensorType, since this text becomes the category label when
        // the type is Other.
        set => SetCategoryChangedValue(ref _dbOtherName, value);
    }

    /// <summary>
    /// Дальность действия
    /// </summary>
    [DataFieldPrimitive(Name = "DbDistanceSenderReceiver", Text = ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORDISTANCEACTION, Description = ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORDISTANCEACTIONDESCRIPTION, Category = PlatformLocalizationDictionary.GENERAL_CATEGORY)]
    [PropertyOrder(203)]
    public double DbDistanceSenderReceiver
    { get; set; }

    /// <summary>
    /// Напряжение в диапазоне 220В.
    /// Расчетное напряжение срабатывания извещателя, этот диапазон применяется с 220В по n+30В
    /// ускоренный расчет падения напряжения с использованием таблицы соответствия
    /// принимает расчетное напряжение в диапазоне питания 24В, возвращает результат в текущем диапазоне.
    /// </summary>
    [PropertyOrder(310)]
    [DynamicPropertyFilter(typeof(IsNotTrainSupply))]
    [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.VOLTAGERANGE220UPPERAVAIALBE,
        Category = ObjectLibOpsLocalizationDictionary.CALCULATINGPARAMETERS, DefaultValue = 30)]
    public double VoltageRange220Upper { get; set; }

    /// <summary>
    /// Напряжение в диапазоне 220В.
    /// Расчетное напряжение срабатывания извещателя, этот диапазон применяется с 220В по n-30В
    /// ускоренный расчет падения напряжения с использованием таблицы соответствия
    /// принимает расчетное напряжение в диапазоне питания 24В, возвращает результат в текущем диапазоне.
    /// </summary>
    [PropertyOrder(311)]
    [DynamicPropertyFilter(typeof(IsNotTrainSupply))]
    [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.VOLTAGERANGE220LOWERAVAIALBE,
        Category = ObjectLibOpsLocalizationDictionary.CALCULATINGPARAMETERS, DefaultValue = 9)]
    public double VoltageRange220Lower { get; set; }

    /// <inheritdoc />
    public override string DbCategory
    {
        get
        {
            // Built as '<type label>\<base category>'. Example: Thermal gives the localized
            // thermal label, a backslash, then base.DbCategory; Other with DbOtherName set to
            // 'Beam' gives 'Beam\' followed by the base category.
            string name = string.Empty;

            switch (FireSensorType)
            {
                case OpsFireLinearSensorTypeEnum.Thermal:
                    name += ObjectLibOpsLocalizationDictionary.FIRESENSORTHERMAL.GetLocalizedString();
                    break;
                case OpsFireLinearSensorTypeEnum.Smoke:
                    name += ObjectLibOpsLocalizationDictionary.FIRESENSORSMOKE.GetLocalizedString();
                    break;
                case OpsFireLinearSensorTypeEnum.Other:
                    // Null or empty both fall back to the localized NAME_NOT_DEFINED text.
                    if (string.IsNullOrEmpty(DbOtherName))
                        name += WireCommonLocalizationDictionary.NAME_NOT_DEFINED.GetLocalizedString();
                    else
                        name += DbOtherName;
                    break;
            }
            // A FireSensorType value with no case leaves name empty, so the result then begins
            // with the backslash.
            return name + "\\" + base.DbCategory;
        }
    }

    /// <summary>
    /// One fixed image whatever the FireSensorType, unlike the point sensor, which picks its
    /// picture by type.
    /// </summary>
    public override IEnumerable<Enum> Images => [OpsImages.OpsImages.FireLinearSensor];
}

[ShowControlFilter()]
public sealed class DbOpsFireLinearSensorShowTreeControlFilter(): ShowTreeControlFilter(typeof(DbOpsFireLinearSensor))
{ }
