/*
 * Lists executive device kinds, numbered implicitly from 0 in declaration order, each labelled
 * through the Enum attribute. OTHER is 5, and VALVE through DRIVE follow at 6 to 9.
 */
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  OpsExecutiveDeviceTypeEnum.TURNSTILE, (ObjectLibOpsLocalizationDictionary) 272,
  OpsExecutiveDeviceTypeEnum.BARRIER, (ObjectLibOpsLocalizationDictionary) 155,
  OpsExecutiveDeviceTypeEnum.ELECTRICAL_LOCK, (ObjectLibOpsLocalizationDictionary) 200,
  OpsExecutiveDeviceTypeEnum.DoorCloser, (ObjectLibOpsLocalizationDictionary) 201,
  OpsExecutiveDeviceTypeEnum.LIFT_SINKING_DEVICE, (ObjectLibOpsLocalizationDictionary) 273,
  OpsExecutiveDeviceTypeEnum.WATER_OR_GAS_SUPPLY_DEVICE, (ObjectLibOpsLocalizationDictionary) 274,
  OpsExecutiveDeviceTypeEnum.VALVE, (ObjectLibOpsLocalizationDictionary) 275,
  OpsExecutiveDeviceTypeEnum.VALVE_FIRESTOP, (ObjectLibOpsLocalizationDictionary) 276,
  OpsExecutiveDeviceTypeEnum.VALVE_BACK, (ObjectLibOpsLocalizationDictionary) 277,
  OpsExecutiveDeviceTypeEnum.DRIVE, (ObjectLibOpsLocalizationDictionary) 278,
  OpsExecutiveDeviceTypeEnum.OTHER, (ObjectLibOpsLocalizationDictionary) 251
})]
public enum OpsExecutiveDeviceTypeEnum
{
  TURNSTILE,
  BARRIER,
  ELECTRICAL_LOCK,
  LIFT_SINKING_DEVICE,
  WATER_OR_GAS_SUPPLY_DEVICE,
  OTHER,
  VALVE,
  VALVE_FIRESTOP,
  VALVE_BACK,
  DRIVE,
  DoorCloser
}
