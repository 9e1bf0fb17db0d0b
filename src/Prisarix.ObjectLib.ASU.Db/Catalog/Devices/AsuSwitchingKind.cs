/*
 * Lists the kinds of switching equipment, each paired with localized display text. Other takes its
 * text from ObjectLibOpsLocalizationDictionary instead of the ASU dictionary.
 */
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

[Enum(AsuSwitchingKind.IntermediateRelay, AsuDbLocalizationDictionary.ПромежуточноеРеле, AsuSwitchingKind.TimeRelay, AsuDbLocalizationDictionary.РелеВремени,
      AsuSwitchingKind.Contactor, AsuDbLocalizationDictionary.КонтакторПускатель, AsuSwitchingKind.PressureSwitch, AsuDbLocalizationDictionary.РелеДавления,
      AsuSwitchingKind.DifferentialPressureSwitch, AsuDbLocalizationDictionary.РелеПерепадаДавления, AsuSwitchingKind.LevelSwitch,
      AsuDbLocalizationDictionary.РелеУровня, AsuSwitchingKind.TemperatureSwitch, AsuDbLocalizationDictionary.РелеТемпературы, AsuSwitchingKind.FlowSwitch,
      AsuDbLocalizationDictionary.РелеРасхода, AsuSwitchingKind.Other, ObjectLibOpsLocalizationDictionary.ПользовательскийТипПанели)]
public enum AsuSwitchingKind
{
    IntermediateRelay,
    TimeRelay,
    Contactor,
    PressureSwitch,
    DifferentialPressureSwitch,
    LevelSwitch,
    TemperatureSwitch,
    FlowSwitch,
    /// <summary>
    /// Other shows the OtherKindName field, and when that name is not blank it replaces the
    /// localized kind as the device's category folder.
    /// </summary>
    Other,
}
