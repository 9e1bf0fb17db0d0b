/*
 * Maps each member of the wire-system dictionary to its display text. LocalizationManager.Localize
 * reads the member name through ToString and finds the public static field with that name. It
 * returns the field's DefaultLocalizeValue text, or the bare name if the attribute is absent, and
 * caches the result per member. DbScsShellDistr and DbScsPanel take their type and field captions
 * from members below.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.Localization
{
    /// <summary>
    /// Словарь локализации общей части библиотек кабельных систем.
    /// </summary>
    [LocalizationEnum("WireCommonLocalizationDictionary")]
    public enum WireCommonLocalizationDictionary
    {
        [DefaultLocalizeValue("Back block name")]
        BackBlockName,

        [DefaultLocalizeValue("Back block view file name")]
        BackBlockViewFileName,

        [DefaultLocalizeValue("Block name")]
        BlockName,

        [DefaultLocalizeValue("Block view file name")]
        BlockViewFileName,

        [DefaultLocalizeValue("Commutator")]
        Commutator,

        [DefaultLocalizeValue("Consumer poe power")]
        ConsumerPoePower,

        [DefaultLocalizeValue("Conventional unit matrix")]
        ConventionalUnitMatrix,

        [DefaultLocalizeValue("Db ispoe item name")]
        DbIspoeItemName,

        [DefaultLocalizeValue("Db output voltage")]
        DbOutputVoltage,

        [DefaultLocalizeValue("Db poe power name")]
        DbPoePowerName,

        [DefaultLocalizeValue("Inlet count in")]
        InletCountIn,

        /// <summary>
        /// Caption of the InstallationType field declared in DbScsPanel; the attribute there names
        /// this member, so a rename must be matched there.
        /// </summary>
        [DefaultLocalizeValue("Installation type")]
        InstallationType,

        [DefaultLocalizeValue("Is consumer poe")]
        IsConsumerPoe,

        [DefaultLocalizeValue("Is poe")]
        IsPoe,

        [DefaultLocalizeValue("Label is po e")]
        LabelIsPoE,

        [DefaultLocalizeValue("Label poe power")]
        LabelPoePower,

        [DefaultLocalizeValue("Label voltage")]
        LabelVoltage,

        /// <summary>
        /// Upper-case names with underscores stay as they are; the lookup matches the exact member
        /// name, so casing is part of the key.
        /// </summary>
        [DefaultLocalizeValue("Name not defined")]
        NAME_NOT_DEFINED,

        [DefaultLocalizeValue("Nid composition type")]
        NID_COMPOSITION_TYPE,

        [DefaultLocalizeValue("Nid device poe potreblenie")]
        NID_DEVICE_POE_POTREBLENIE,

        [DefaultLocalizeValue("Nid device poe supported")]
        NID_DEVICE_POE_SUPPORTED,

        [DefaultLocalizeValue("Po e device power")]
        PoE_DevicePower,

        [DefaultLocalizeValue("Po e is device poe")]
        PoE_IsDevicePoe,

        [DefaultLocalizeValue("Poe power")]
        PoePower,

        [DefaultLocalizeValue("Poe support")]
        PoeSupport,

        [DefaultLocalizeValue("Property is po e")]
        PropertyIsPoE,

        [DefaultLocalizeValue("Property po e power")]
        PropertyPoEPower,

        [DefaultLocalizeValue("Slot size")]
        SlotSize,

        [DefaultLocalizeValue("String36")]
        String36,

        [DefaultLocalizeValue("String53")]
        String53,

        [DefaultLocalizeValue("View parameters")]
        ViewParameters,

        [DefaultLocalizeValue("Zip")]
        Zip,

        /// <summary>
        /// Cyrillic identifiers resolve like the others: ToString yields the Cyrillic name,
        /// GetField finds it, and the text here equals that name.
        /// </summary>
        [DefaultLocalizeValue("Напряжение")]
        Напряжение,

        [DefaultLocalizeValue("Неизвестно")]
        Неизвестно,

        [DefaultLocalizeValue("Потребление")]
        Потребление,

        [DefaultLocalizeValue("Шкаф коммутационный")]
        ШкафКоммутационный,

        /// <summary>
        /// Type caption used by DbScsShellDistr. Members take implicit values in declaration order,
        /// so appending at the end leaves the numbers of earlier members unchanged.
        /// </summary>
        [DefaultLocalizeValue("Распределительная стойка")]
        ScsShellDistr,

        /// <summary>
        /// Caption of DbScsShellDistr.UnitCount. A new member after it needs a comma here first.
        /// </summary>
        [DefaultLocalizeValue("Высота, юнитов")]
        UnitCount
    }
}
