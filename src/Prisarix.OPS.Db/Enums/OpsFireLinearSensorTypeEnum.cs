/*
 * Lists linear fire sensor kinds valued 1 to 3. No member has 0, so the type's default matches
 * none of them. Other takes its label from the CAE model dictionary.
 */
using Prisarix.CAE.Model.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  OpsFireLinearSensorTypeEnum.Thermal, (ObjectLibOpsLocalizationDictionary) 1,
  OpsFireLinearSensorTypeEnum.Smoke, (ObjectLibOpsLocalizationDictionary) 2,
  OpsFireLinearSensorTypeEnum.Other, (CaeModelLocalizationDictionary) 2
})]
public enum OpsFireLinearSensorTypeEnum
{
  Thermal = 1,
  Smoke = 2,
  Other = 3
}
