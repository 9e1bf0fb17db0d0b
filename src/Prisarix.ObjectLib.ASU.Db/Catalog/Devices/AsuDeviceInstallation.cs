using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

/// <summary>
/// Placement decides which part kind a device needs and whether it counts as on site; member order
/// fixes stored values.
/// </summary>
[Enum(AsuDeviceInstallation.InCabinet, AsuDbLocalizationDictionary.ВШкафу, AsuDeviceInstallation.InField, AsuDbLocalizationDictionary.ПоМесту,
      AsuDeviceInstallation.SensingElement, AsuDbLocalizationDictionary.ЧувствительныйЭлемент)]
public enum AsuDeviceInstallation
{
    /// <summary>
    /// Устройство размещено в одном из шкафов.
    /// </summary>
    InCabinet,

    /// <summary>
    /// Устройство размещено по месту.
    /// </summary>
    InField,

    /// <summary>
    /// Датчик является чувствительным элементом другого прибора.
    /// </summary>
    SensingElement,
}
