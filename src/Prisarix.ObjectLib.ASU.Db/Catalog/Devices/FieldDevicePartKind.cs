/*
 * Names the two kinds of part a field device installation needs; PartKind derives one from each
 * installation value.
 */
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

[Enum(FieldDevicePartKind.EmbeddedPart, AsuDbLocalizationDictionary.ЗакладнаяКонструкция, FieldDevicePartKind.Mounting, AsuDbLocalizationDictionary.ТипКрепления)]
public enum FieldDevicePartKind
{
    /// <summary>
    /// Закладная деталь.
    /// </summary>
    EmbeddedPart,

    /// <summary>
    /// Крепление.
    /// </summary>
    Mounting,
}
