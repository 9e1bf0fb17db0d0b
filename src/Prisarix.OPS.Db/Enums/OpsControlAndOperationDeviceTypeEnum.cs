/*
 * Lists control and operation module kinds, valued 0 to 4 by declaration order. The Enum attribute
 * lists ADDRESS_MODULE before OTHER, but the numbers follow the declaration, so OTHER is 3 and
 * ADDRESS_MODULE is 4. Reordering the members, not the attribute entries, is what changes the
 * underlying values.
 */
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  OpsControlAndOperationDeviceTypeEnum.CONTROL_MODULE, (ObjectLibOpsLocalizationDictionary) 258,
  OpsControlAndOperationDeviceTypeEnum.OPERATION_MODULE, (ObjectLibOpsLocalizationDictionary) 259,
  OpsControlAndOperationDeviceTypeEnum.START_MODULE, (ObjectLibOpsLocalizationDictionary) 260,
  OpsControlAndOperationDeviceTypeEnum.ADDRESS_MODULE, (ObjectLibOpsLocalizationDictionary) 261,
  OpsControlAndOperationDeviceTypeEnum.OTHER, (ObjectLibOpsLocalizationDictionary) 251
})]
public enum OpsControlAndOperationDeviceTypeEnum
{
  CONTROL_MODULE,
  OPERATION_MODULE,
  START_MODULE,
  OTHER,
  ADDRESS_MODULE
}
