/*
 * Models a guard annunciator as a database object: a detector type chosen from
 * OpsGuardAnnunciatorEnum, a free-text name for the Other type, an address type, a controlled
 * variable, a sender-to-receiver distance and two 220 V range voltages. AnnunciatorType and
 * DbOtherName are set through SetCategoryChangedValue and feed DbCategory, which turns the type
 * into a localized label and prefixes it to the base category with a backslash. The AddressType
 * setter collapses ADDRESS_ANALOGOUS into ADDRESS before handing the value to the base class.
 * Images uses the type value itself as the image key, and a companion class passes this type to
 * ShowTreeControlFilter.
 */
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using static Prisarix.OPS.Db.DbTables.DbAnnunciators.PropertyVisible.PropertyVisible;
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
using Prisarix.OPS.Db.DbTables;
using static Prisarix.OPS.Db.DbTables.PropertyVisible.PropertyVisible;

namespace Prisarix.OPS.Db.DbTables.DbAnnunciators;

/// <summary>
/// Извещатель
/// </summary>
[ItemSerializable()]
[DbConverter(typeof(DbOpsAnnunciatorConverter))]
[DataType(Text = ObjectLibOpsLocalizationDictionary.OPSGUARDANNUNCIATOR, Name = "OpsGuardAnnunciator", 
    Category = ObjectLibOpsLocalizationDictionary.DBOBEKTGUARD, 
    ExceptApplication = [ApplicationTypeEnum.ObjectLibrary, ApplicationTypeEnum.Studio])]
public sealed class DbOpsGuardAnnunciator(): DbOpsAnnunciator, IShellable, IDbOpsGuardAnnunciator
{
    /// <summary>
    /// Starts as Ohmic, matching the DefaultValue declared on AnnunciatorType.
    /// </summary>
    private OpsGuardAnnunciatorEnum _annunciatorType = OpsGuardAnnunciatorEnum.Ohmic;
    /// <summary>
    /// Empty rather than null; DbCategory shows the NAME_NOT_DEFINED label when it is null or
    /// empty.
    /// </summary>
    private string _dbOtherName = string.Empty;

    public override void SetEmptyObject(IDbObject emptyObject)
    {
        // Stores into the static EmptyObjRef, shared by every guard annunciator instance, so the
        // last call wins; it is separate from the statics of the fire sensor classes.
        EmptyObjRef = emptyObject;
    }
    public static IDbObject EmptyObjRef { get; private set; }

    /// <summary>
    /// Тип шлейфного извещателя
    /// </summary>
    [PropertyOrder(201)]
    [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.FIRESENSEORTYPE,
        Category = PlatformLocalizationDictionary.GENERAL_CATEGORY,
        DefaultValue = OpsGuardAnnunciatorEnum.Ohmic, AllowFilter = true)]
    public OpsGuardAnnunciatorEnum AnnunciatorType
    {
        get => _annunciatorType;
        // Routed through SetCategoryChangedValue because both DbCategory and Images are derived
        // from this value.
        set => SetCategoryChangedValue(ref _annunciatorType, value);
    }

    /// <summary>
    /// Имя
    /// </summary>
    [DynamicPropertyFilter(typeof(AnnunciatorTypeIsOther))]
    [PropertyOrder(202)]
    [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.FIRESENSEORTYPE,
        Category = PlatformLocalizationDictionary.GENERAL_CATEGORY)]
    public string DbOtherName
    {
        get => _dbOtherName;
        // Same helper as AnnunciatorType, since this text becomes the category label for the Other
        // type.
        set => SetCategoryChangedValue(ref _dbOtherName, value);
    }

    /// <summary>
    /// Тип адреса
    /// </summary>
    [PropertyOrder(208)]
    [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.OPSGUARDANNUNCIATORADDRESSTYPE,
        Category = PlatformLocalizationDictionary.GENERAL_CATEGORY, DefaultValue = OpsAddressAnnunciatorTypeEnum.NOT_ADDRESS)]
    public override OpsAddressAnnunciatorTypeEnum AddressType
    {
        // Reads straight from the base, so the stored value is whatever the setter below passed
        // on.
        get => base.AddressType;
        // Example: assigning ADDRESS_ANALOGOUS stores ADDRESS, so reading AddressType back returns
        // ADDRESS; NOT_ADDRESS and any other value pass through unchanged. Through this property a
        // guard annunciator can never hold the analog address type.
        set => base.AddressType = value == OpsAddressAnnunciatorTypeEnum.ADDRESS_ANALOGOUS ? 
            OpsAddressAnnunciatorTypeEnum.ADDRESS : value;
    }

    /// <summary>
    /// Контролируемая величина
    /// </summary>
    [PropertyOrder(211)]
    [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORCONTROLLEDVARIABLE,
        Category = PlatformLocalizationDictionary.GENERAL_CATEGORY)]
    public string ControlledVariable { get; set; }

    /// <summary>
    /// Дальность действия
    /// </summary>
    [DynamicPropertyFilter(typeof(AnnunciatorTypeIsOptoelectronicActiveTwoBlockOrRadioTwoBlock))]
    [DataFieldPrimitive(Name = "DbDistanceSenderReceiver", Text = ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORDISTANCEACTION, Description = ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORDISTANCEACTIONDESCRIPTION, Category = PlatformLocalizationDictionary.GENERAL_CATEGORY)]
    [PropertyOrder(215)]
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

    /// <summary>
    /// Тип извещателя - для отображения
    /// </summary>
    public override string DbCategory
    {
        get
        {
            // Example: Magnet gives the localized magnet label, then '\', then base.DbCategory;
            // Other with DbOtherName 'Glass' gives 'Glass\' followed by the base category.
            string name = string.Empty;

            // Each enum member needs its own case to get a label; a member missing here leaves
            // name empty and the result begins with the backslash.
            switch (AnnunciatorType)
            {
                case OpsGuardAnnunciatorEnum.Other:
                    // Null or empty both fall back to the localized NAME_NOT_DEFINED text, so the
                    // first segment is not blank.
                    if (string.IsNullOrEmpty(DbOtherName))
                        name += WireCommonLocalizationDictionary.NAME_NOT_DEFINED.GetLocalizedString();
                    else
                        name += DbOtherName;
                    break;
                // Ohmic, the default type, gets the ohmic label.
                case OpsGuardAnnunciatorEnum.Ohmic:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATOROHMIC.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.Magnet:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORMAGNET.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.EndWay:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORENDWAY.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.Kick:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORKICK.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.Piezoelectric:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORPIEZOELECTRIC.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.Capacitive:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORCAPACITIVE.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.Sound:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORSOUND.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.Ultrasonic:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORULTRASONIC.GetLocalizedString();
                    break;
                // The optoelectronic types get five separate labels: active one-block and
                // two-block, and passive volumetric, superficial and linear.
                case OpsGuardAnnunciatorEnum.OptoelectronicActiveOneBlock:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATOROPTOELECTRONICACTIVEONEBLOCK.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.OptoelectronicActiveTwoBlock:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATOROPTOELECTRONICACTIVETWOBLOCK.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.OptoelectronicPassiveVolumetric:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATOROPTOELECTRONICPASSIVEVOLUMETRIC.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.OptoelectronicPassiveSuperficial:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATOROPTOELECTRONICPASSIVESUPERFICIAL.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.OptoelectronicPassiveLinear:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATOROPTOELECTRONICPASSIVELINEAR.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.Combined:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORCOMBINED.GetLocalizedString();
                    break;
                // Radio one-block and two-block are labelled separately, mirroring the active
                // optoelectronic pair.
                case OpsGuardAnnunciatorEnum.RadioOneBlock:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORRADIOONEBLOCK.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.RadioTwoBlock:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORRADIOTWOBLOCK.GetLocalizedString();
                    break;
                // Hand and foot alarm types each have their own label.
                case OpsGuardAnnunciatorEnum.AlarmHand:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORALARMHAND.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.AlarmFoot:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORALARMFOOT.GetLocalizedString();
                    break;
                case OpsGuardAnnunciatorEnum.Electrocontact:
                    name += ObjectLibOpsLocalizationDictionary.GUARDANNUNCIATORELECTROCONTACT.GetLocalizedString();
                    break;
            }
            // The backslash joins this object's type label to the inherited category path.
            return name + "\\" + base.DbCategory;
        }
    }

    /// <summary>
    /// Returns the AnnunciatorType value itself, boxed as Enum, as the only image key, so the
    /// picture follows the type without a mapping switch like the point sensor's.
    /// </summary>
    public override IEnumerable<Enum> Images => [AnnunciatorType];
}

/// <summary>
/// Passes this type to ShowTreeControlFilter; the class has no members of its own.
/// </summary>
[ShowControlFilter()]
public sealed class DbOpsGuardAnnunciatorShowTreeControlFilter() : ShowTreeControlFilter(typeof(DbOpsGuardAnnunciator))
{ }
