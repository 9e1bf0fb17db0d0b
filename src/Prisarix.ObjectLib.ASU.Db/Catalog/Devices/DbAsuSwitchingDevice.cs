/*
 * Catalog type for switching equipment such as relays and contactors. Its kind, and for the Other
 * kind a custom name, decide the folder placed in front of the base category. Both inputs go
 * through SetCategoryChangedValue, and the static empty-object reference is null until
 * SetEmptyObject runs.
 */
using Prisarix.Data;
using Prisarix.Data.Forms;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

[ItemSerializable]
[DataType(Name = "AsuSwitchingDevice", Text = AsuDbLocalizationDictionary.КоммутационноеОборудование,
    Category = AsuDbLocalizationDictionary.Устройства_КоммутационноеОборудование,
    Application = new[] { ApplicationTypeEnum.Asu })]
public sealed class DbAsuSwitchingDevice : DbAsuFieldDevice
{
    AsuSwitchingKind _switchingKind;

    public override void SetEmptyObject(IDbObject emptyObject)
    {
        Guard.ThrowIf.Argument.IsNull(emptyObject);
        EmptyObjRef = emptyObject;
    }

    public static IDbObject EmptyObjRef { get; private set; } = null!;

    [DataFieldPrimitive(Name = nameof(SwitchingKind), Text = AsuDbLocalizationDictionary.ТипОборудования, Category = PlatformLocalizationDictionary.Конфигурация,
               DefaultValue = AsuSwitchingKind.IntermediateRelay, AllowFilter = true), PropertyOrder(200)]
    public AsuSwitchingKind SwitchingKind
    {
        get => _switchingKind;
        set => SetCategoryChangedValue(ref _switchingKind, value);
    }

    string _otherKindName = string.Empty;

    // Shown only when SwitchingKind is Other, through SwitchingKindIsOther. Null is rejected.
    [DataFieldPrimitive(Name = nameof(OtherKindName), Text = AsuDbLocalizationDictionary.ПользовательскийТипОборудования, Category = PlatformLocalizationDictionary.Конфигурация),
     DynamicPropertyFilter(typeof(SwitchingKindIsOther)),
     PropertyOrder(201)]
    public string OtherKindName
    {
        get => _otherKindName;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            SetCategoryChangedValue(ref _otherKindName, value);
        }
    }

    // Example: kind Other with name "  Valve " gives "Valve" + "\" + base category.
    public override string DbCategory => KindFolder + "\\" + base.DbCategory;

    public override IEnumerable<Enum> Images => new List<Enum>() { OpsImages.OpsImages.СекцияПанели };

    // Uses the localized text of SwitchingKind unless the kind is Other and the custom name is
    // non-blank. So Other with a blank name falls back to Other's localized text.
    private string KindFolder
    {
        get
        {
            if (SwitchingKind != AsuSwitchingKind.Other || string.IsNullOrWhiteSpace(OtherKindName))
                return EnumManager.GetStringValue(SwitchingKind);

            return OtherKindName.Trim();
        }
    }
}
