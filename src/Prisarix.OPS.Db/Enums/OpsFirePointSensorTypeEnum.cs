/*
 * Lists point fire sensor kinds with explicit values 1 to 7 and none at 0, so
 * default(OpsFirePointSensorTypeEnum) names no member. Other takes its label from the CAE model
 * dictionary.
 */
using Prisarix.CAE.Model.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  OpsFirePointSensorTypeEnum.Thermal, (ObjectLibOpsLocalizationDictionary) 1,
  OpsFirePointSensorTypeEnum.Smoke, (ObjectLibOpsLocalizationDictionary) 2,
  OpsFirePointSensorTypeEnum.Flame, (ObjectLibOpsLocalizationDictionary) 3,
  OpsFirePointSensorTypeEnum.AlarmButton, (ObjectLibOpsLocalizationDictionary) 4,
  OpsFirePointSensorTypeEnum.DistanceStartButton, (ObjectLibOpsLocalizationDictionary) 630,
  OpsFirePointSensorTypeEnum.Gas, (ObjectLibOpsLocalizationDictionary) 5,
  OpsFirePointSensorTypeEnum.Other, (CaeModelLocalizationDictionary) 2
})]
public enum OpsFirePointSensorTypeEnum
{
  Thermal = 1,
  Smoke = 2,
  Flame = 3,
  AlarmButton = 4,
  DistanceStartButton = 7,
  Gas = 5,
  Other = 6
}
