/*
 * Models a point fire sensor, including the alarm and distance-start button types, as a database
 * object with a type, a free-text name for the Other type, a stand-alone mode flag and the
 * inherited HasBase flag. FirePointSensorType and DbOtherName are set through
 * SetCategoryChangedValue and feed DbCategory, which builds '<type label>\<base category>', while
 * Images maps the same type to one picture. IsHaveProtectionZone is computed from the type and is
 * false only for the two button types. The static EmptyObjRef is filled by SetEmptyObject and
 * shared by all instances, and a companion class passes this type to ShowTreeControlFilter.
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

/// <summary>
/// Шлейфный оптико-электронный пожарный датчик
/// </summary>
[ItemSerializable()]
[DbConverter(typeof(DbOpsAnnunciatorConverter))]
[DataType(Name = "OpsFirePointSensor", Text = ObjectLibOpsLocalizationDictionary.DBFIREPOINTSENSOR, Category = ObjectLibOpsLocalizationDictionary.DBOBEKT,
ExceptApplication = [ApplicationTypeEnum.ObjectLibrary, ApplicationTypeEnum.Studio])]
public sealed class DbOpsFirePointSensor(): DbOpsFireSensor, IShellable, IDbOpsFirePointSensor, IAddressDevice
{
    /// <summary>
    /// Starts as Thermal, matching the DefaultValue on FirePointSensorType.
    /// </summary>
    private OpsFirePointSensorTypeEnum _firePointSensorType = OpsFirePointSensorTypeEnum.Thermal;
    /// <summary>
    /// Empty rather than null; DbCategory treats both as unnamed.
    /// </summary>
    private string _dbOtherName = string.Empty;
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        // Overwrites the static slot shared by every DbOpsFirePointSensor, so the last call wins.
        EmptyObjRef = emptyObject;
    }
    public static IDbObject EmptyObjRef { get; private set; }

    /// <summary>
    /// Тип оптико электронного датчика
    /// </summary>
    [PropertyOrder(201)]
    [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.FIRESENSEORTYPE, 
        Category = PlatformLocalizationDictionary.GENERAL_CATEGORY, 
        DefaultValue = OpsFirePointSensorTypeEnum.Thermal, AllowFilter = true)]
    public OpsFirePointSensorTypeEnum FirePointSensorType
    {
        get => _firePointSensorType;
        // Set through SetCategoryChangedValue because DbCategory, Images and IsHaveProtectionZone
        // are all derived from this value.
        set => SetCategoryChangedValue(ref _firePointSensorType, value);
    }

    /// <summary>
    /// Только для датчиков, так как кнопка и ДСК не требуют зон защиты, свойство скрыто
    /// Есть ли зона защиты
    /// </summary>
    public bool IsHaveProtectionZone => FirePointSensorType is not (OpsFirePointSensorTypeEnum.AlarmButton or OpsFirePointSensorTypeEnum.DistanceStartButton);

    /// <summary>
    /// Имя
    /// </summary>
    [DynamicPropertyFilter(typeof(FirePointSensorIsTypeOther))]
    [PropertyOrder(203)]
    [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.FIRESENSEORTYPE,
        Category = PlatformLocalizationDictionary.GENERAL_CATEGORY)]
    public string DbOtherName
    {
        get => _dbOtherName;
        // Same helper as the type, since this text is the category label when the type is Other.
        set => SetCategoryChangedValue(ref _dbOtherName, value);
    }

    /// <summary>
    /// Автономный режим
    /// </summary>
    [PropertyOrder(204)]
    [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORSTANDALONEMODE,
        Category = PlatformLocalizationDictionary.GENERAL_CATEGORY)]
    public bool IsStandAloneMode { get; set; }

    /// <summary>
    /// Тип извещателя по дополнительному признаку 
    /// (извещатель или кнопка) для отображения
    /// </summary>
    public override string DbCategory
    {
        get
        {
            // Example: Gas yields the localized gas label plus '\' plus base.DbCategory; Other
            // with an empty DbOtherName yields the NAME_NOT_DEFINED label in that first segment.
            string name = string.Empty;

            switch (FirePointSensorType)
            {
                case OpsFirePointSensorTypeEnum.Thermal:
                    name += ObjectLibOpsLocalizationDictionary.FIRESENSORTHERMAL.GetLocalizedString();
                    break;
                case OpsFirePointSensorTypeEnum.Smoke:
                    name += ObjectLibOpsLocalizationDictionary.FIRESENSORSMOKE.GetLocalizedString();
                    break;
                case OpsFirePointSensorTypeEnum.Flame:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORFLAME.GetLocalizedString();
                    break;
                case OpsFirePointSensorTypeEnum.AlarmButton:
                    name += ObjectLibOpsLocalizationDictionary.FIRESENSORALARMBUTTON.GetLocalizedString();
                    break;
                case OpsFirePointSensorTypeEnum.DistanceStartButton:
                    name += ObjectLibOpsLocalizationDictionary.FIRESENSORDISTANTBUTTON.GetLocalizedString();
                    break;
                case OpsFirePointSensorTypeEnum.Gas:
                    name += ObjectLibOpsLocalizationDictionary.FIRESENSORGAS.GetLocalizedString();
                    break;
                case OpsFirePointSensorTypeEnum.Other:
                    if (string.IsNullOrEmpty(DbOtherName))
                        name += WireCommonLocalizationDictionary.NAME_NOT_DEFINED.GetLocalizedString();
                    else
                        name += DbOtherName;
                    break;
            }

            // A type with no case leaves name empty, so the result starts with the backslash.
            return name + "\\" + base.DbCategory;
        }
    }

    public override IEnumerable<Enum> Images
    {
        get
        {
            // FirePointSensor is the fallback, so Gas, which has no case below, shows the same
            // picture as Thermal and Other.
            var type = OpsImages.OpsImages.FirePointSensor;
            switch (FirePointSensorType)
            {
                case OpsFirePointSensorTypeEnum.Thermal:
                    type = OpsImages.OpsImages.FirePointSensor;
                    break;
                case OpsFirePointSensorTypeEnum.Smoke:
                    type = OpsImages.OpsImages.FirePointSensorSmoke;
                    break;
                case OpsFirePointSensorTypeEnum.Flame:
                    type = OpsImages.OpsImages.FirePointSensorFire;
                    break;
                // Both button types share one button image.
                case OpsFirePointSensorTypeEnum.AlarmButton or OpsFirePointSensorTypeEnum.DistanceStartButton:
                    type = OpsImages.OpsImages.FirePointSensorButton;
                    break;
                case OpsFirePointSensorTypeEnum.Other:
                    type = OpsImages.OpsImages.FirePointSensor;
                    break;
            }
            // Always a single image per sensor.
            return [type];
        }
    }
}

/// <summary>
/// Passes this type to ShowTreeControlFilter; the class has no members of its own.
/// </summary>
[ShowControlFilter()]
public sealed class DbOpsFirePointSensorShowTreeControlFilter() : ShowTreeControlFilter(typeof(DbOpsFirePointSensor))
{ }
